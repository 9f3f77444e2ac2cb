// The example host: loads scene "Main" as the game starts, then takes one command a line from standard input
// (see README): "<object> <method> [argument]", "set <object> <number>", "wait <seconds>", "show".
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Register comes first so that Host holds the builders for "Main" and "Play" and the
        // templates before Load asks for "Main".
        Scenes.Register();
        Host.Load("Main");
        // Reads until the end of input, where ReadLine gives null.
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
    }

    public static void Command(string line)
    {
        // The line splits into at most three words, and the third keeps its inner spaces, so
        // "Label SetText hello world" sends "hello world" as one argument.
        var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // A "show", "wait" or "set" line whose word count or number does not fit falls through and
        // is taken below as an object name.
        if (words[0] == "show" && words.Length == 1) { Show(); return; }
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            Host.Run(seconds);
            return;
        }
        if (words[0] == "set" && words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
        {
            var slider = Host.Find(words[1])?.GetComponent<Slider>();
            if (slider == null) Debug.LogError("No slider named " + words[1]);
            else slider.value = number;
            return;
        }
        var target = Host.Find(words[0]);
        // The object must be active and a method name must follow it; an object name alone is
        // refused.
        if (target == null || !target.activeInHierarchy || words.Length < 2) { Debug.LogError("No active object named " + words[0]); return; }
        object argument = null;
        // The argument becomes an int if it can, then a float, else stays a string: "3" gives 3,
        // "2.5" gives 2.5f and "on" stays text. With no third word SendMessage gets null and calls
        // the method with no arguments.
        if (words.Length == 3)
            argument = int.TryParse(words[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i
                : float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : (object)words[2];
        target.SendMessage(words[1], argument);
        // Runs the host for 0.02 seconds after each message, as "wait 0.02" would.
        Host.Run(0.02f);
    }

    static void Show()
    {
        var shown = Host.Objects.Where(g => g.activeInHierarchy).ToList();
        string F(float v) => v.ToString("0.##", CultureInfo.InvariantCulture);
        // A panel is any active object with no Behaviour, Rigidbody2D or SpriteRenderer, except
        // the Tick marks on paint buttons.
        Console.WriteLine("panels: " + string.Join(", ", shown.Where(g => g.GetComponent<Behaviour>() == null && g.GetComponent<Rigidbody2D>() == null
            && g.GetComponent<SpriteRenderer>() == null && g.name != "Tick").Select(g => g.name)));
        foreach (var g in shown)
        {
            var text = g.GetComponent<Text>();
            var slider = g.GetComponent<Slider>();
            var image = g.GetComponent<Image>();
            var body = g.GetComponent<Rigidbody2D>();
            if (text != null && text.enabled) Console.WriteLine("  " + g.name + ": \"" + text.text.Replace("\n", "\\n") + "\"");
            if (slider != null) Console.WriteLine("  " + g.name + " = " + F(slider.value) + " of " + F(slider.maxValue));
            if (image != null && image.fillAmount < 1) Console.WriteLine("  " + g.name + " fill " + F(image.fillAmount));
            // Tiles and regular bullets are left out of the position list.
            if (body != null && !g.CompareTag("Tile") && !g.CompareTag("RBullet")) Console.WriteLine("  " + g.name + " at " + g.transform.position);
        }
        Scenes.Mixer.GetFloat("Sfx", out var sfx);
        Scenes.Mixer.GetFloat("Music", out var music);
        Console.WriteLine("mixer: Sfx " + F(sfx) + ", Music " + F(music));
        if (File.Exists(Host.SaveFile))
            Console.WriteLine("save: " + string.Join(" ", File.ReadAllLines(Host.SaveFile).Select(l => l.Split(' ', 3)).Select(p => p[0] + "=" + p[2])));
    }
}
