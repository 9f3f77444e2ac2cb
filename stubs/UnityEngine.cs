// Stand-in for the Unity engine (UnityEngine): objects, components, the message loop, time,
// coroutines and invokes, a box-overlap test for 2D triggers, PlayerPrefs in a plain file.
// Not Unity's code: written from what the game's scripts call and rely on (see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        static int ids;
        internal int id = ++ids;
        internal bool destroyed;
        string ownName;

        public virtual string name { get => ownName; set => ownName = value; }

        internal static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => id;

        internal Object Copy() { var o = (Object)MemberwiseClone(); o.id = ++ids; return o; }

        public static Object Instantiate(Object original) => World.Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => World.Clone(original, position, rotation);
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => World.ScheduleDestroy(obj, t);
        public static void DestroyImmediate(Object obj) => World.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object obj) => World.GameObjectOf(obj).transform.root.gameObject.keep = true;
        public static Object FindObjectOfType(Type type) =>
            World.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep, dying;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            World.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) World.Activated(this);
            else if (was && !activeInHierarchy) World.Deactivated(this);
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy && !World.loading) World.Awake(b);
            return c;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName) => SendMessage(methodName, null);

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                received |= World.Call(b, methodName, value == null ? new object[0] : new[] { value });
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Here any tag, defined or not, gives the first active match or null, whereas Unity throws
        /// for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => World.Live().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => World.invokes.Add(new World.Invocation { owner = this, method = methodName, at = World.time + time, rate = -1 });
        public void InvokeRepeating(string methodName, float time, float repeatRate) => World.invokes.Add(new World.Invocation { owner = this, method = methodName, at = World.time + time, rate = repeatRate });
        public void CancelInvoke() => World.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => World.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        public bool IsInvoking(string methodName) => World.invokes.Any(i => i.owner == this && i.method == methodName);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var method = World.Method(GetType(), methodName);
            if (method == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return World.StartRoutine(this, methodName, (IEnumerator)method.Invoke(this, value == null ? new object[0] : new[] { value }));
        }

        public Coroutine StartCoroutine(IEnumerator routine) => World.StartRoutine(this, null, routine);
        public void StopCoroutine(string methodName) => World.routines.RemoveAll(r => r.owner == this && r.name == methodName);
    }

    public sealed class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public class Transform : Component
    {
        Vector3 local;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // World position is the parent's position plus the local offset, ignoring the parent's
            // rotation and scale, which Unity's Transform applies.
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var keepPosition = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = keepPosition;
            }
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }
    }

    public enum Space { World, Self }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        /// <summary>
        /// NextDouble never reaches 1, so this Range never returns max and value never gives 1,
        /// whereas Unity's float Range and value include both ends.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static float value => (float)random.NextDouble();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("Log: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// This stub only prints the address, whereas Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class Resources
    {
        /// <summary>
        /// A path is looked up among templates registered in code, not assets in Resources folders;
        /// as in Unity, an unknown path gives null.
        /// </summary>
        public static Object Load(string path) => World.templates.TryGetValue(path, out var t) ? t : null;
    }

    /// <summary>The save, kept as lines "key type value" in Host.SaveFile.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string loadedFrom;

        static Dictionary<string, object> Values
        {
            get
            {
                if (loadedFrom == Host.SaveFile) return values;
                loadedFrom = Host.SaveFile;
                values.Clear();
                if (File.Exists(loadedFrom))
                    foreach (var line in File.ReadAllLines(loadedFrom))
                    {
                        var parts = line.Split(' ', 3);
                        if (parts.Length < 3) continue;
                        values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
                            : parts[1] == "float" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
                    }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            // Every Set rewrites the whole file at once, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or quitting.
            File.WriteAllLines(loadedFrom, values.Select(kv => kv.Key + " " + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + " "
                + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Values.TryGetValue(key, out var v) && v is float f ? f : 0f;
        public static string GetString(string key) => Values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(loadedFrom);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public Vector2 position { get => transform.position; set => transform.position = value; }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play only raises the flag and only Stop clears it, whereas Unity's isPlaying turns false
        /// when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Both calls ignore their parameters, whereas Unity's Animator stores them for its state
        /// machine.
        /// </summary>
        public void SetBool(string name, bool value) { }
        public void SetTrigger(string name) { }
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position;
        }

        /// <summary>
        /// One particle is always reported, placed at the object's own position, whereas Unity
        /// reports the system's live particles.
        /// </summary>
        public int particleCount => 1;

        public int GetParticles(Particle[] particles)
        {
            particles[0].position = transform.position;
            return 1;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>PlayerManager names this namespace and uses nothing in it; a namespace needs one type to exist.</summary>
    public interface ILocalUser { }
}
