// Stand-ins for Unity's UI (UnityEngine.UI), scene loading (UnityEngine.SceneManagement) and audio mixer (UnityEngine.Audio).
// Not Unity's code: written from what the game's scripts call.
using System.Collections.Generic;
using StandIn;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount { get => fill; set => fill = System.Math.Clamp(value, 0f, 1f); }
    }

    public class Slider : Behaviour
    {
        float min, max = 1, current;
        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        public float value { get => current; set => current = System.Math.Clamp(value, min, System.Math.Max(min, max)); }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the frame, as the host registered it.</summary>
        public static void LoadScene(string sceneName) => World.pendingScene = sceneName;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
