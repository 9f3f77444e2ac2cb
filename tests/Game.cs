using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh: an empty world, a fresh save, the game's statics as at start, a fixed seed.
/// It fails on any exception that the loop logged.</summary>
public abstract class Game : IDisposable
{
    static readonly List<(FieldInfo field, object value)> statics;
    static readonly StringWriter output = new StringWriter();
    static readonly TextWriter console = Console.Out;

    static Game()
    {
        // The save goes to a folder named after this process, apart from other runs.
        Environment.SetEnvironmentVariable("MOTO_RIDER_SAVE", Path.Combine(Path.GetTempPath(), "moto-rider-tests-" + Environment.ProcessId));
        // Every writable static of the game, taken once before any test runs so Quit can put them
        // back. Const and readonly fields are left out because they cannot be reassigned.
        statics = typeof(GameManager).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToList();
        Scenes.Register();
    }

    protected Game()
    {
        // Quit before wiping the save, so each test starts with both the world and the save empty.
        Quit();
        PlayerPrefs.DeleteAll();
        // A fixed seed so spawns and draws repeat from run to run.
        UnityEngine.Random.InitState(7);
        output.GetStringBuilder().Clear();
        // The game's log goes to this buffer. Dispose fails the test if any logged exception
        // appears.
        Console.SetOut(output);
    }

    /// <summary>Ends the game's process: the world and the statics go, the save stays.</summary>
    protected static void Quit()
    {
        Host.Clear();
        foreach (var (field, value) in statics) field.SetValue(null, value);
    }

    public void Dispose()
    {
        // The console is put back first, so a failing check still leaves later output visible.
        Console.SetOut(console);
        Assert.DoesNotContain("Exception:", Output);
    }

    protected static string Output => output.ToString();

    /// <summary>Starts the game as the host does: scene "Main" on the current save.</summary>
    protected static void Start() => Host.Load("Main");

    /// <summary>A line typed into the example host.</summary>
    protected static void Do(params string[] lines)
    {
        foreach (var line in lines) Program.Command(line);
    }

    protected static GameObject Find(string name) => Host.Find(name);
    protected static bool Shown(string name) => Find(name)?.activeInHierarchy == true;
    protected static string Text(string name) => Find(name).GetComponent<Text>().text;
    protected static float Value(string name) => Find(name).GetComponent<Slider>().value;
    protected static int Int(string key) => PlayerPrefs.GetInt(key);
    protected static T Script<T>(string name) => Find(name).GetComponent<T>();
    protected static T Field<T>(object script, string name) => (T)script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(script);
}
