// Stand-in for Unity's player loop: the objects of the loaded scene, Awake/Start/Update/FixedUpdate/LateUpdate,
// invokes and coroutines in scaled and unscaled time, the trigger overlap test, Destroy and scene loading.
// Host is what the example host calls. Not Unity's code: written from what the game's scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    /// <summary>The members that the example host and the tests use: scenes, templates, time and finding objects.</summary>
    public static class Host
    {
        /// <summary>The save's file: MOTO_RIDER_SAVE, else ~/.moto-rider-save.</summary>
        public static string SaveFile => Environment.GetEnvironmentVariable("MOTO_RIDER_SAVE")
            ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".moto-rider-save");

        public static void Scene(string name, Action build) => World.scenes[name] = build;

        public static void Template(string name, Func<GameObject> build)
        {
            World.loading = true;
            var template = build();
            World.loading = false;
            World.Detach(template);
            World.templates[name] = template;
        }

        public static void Load(string scene)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
            World.EndOfFrame();
        }

        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / World.Frame); frames > 0; frames--) World.Step();
        }

        public static GameObject Find(string name) =>
            World.Live().Where(g => g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();

        public static IEnumerable<GameObject> Objects => World.Live();

        public static void Clear()
        {
            foreach (var g in World.objects.ToList()) World.DestroyNow(g);
            World.invokes.Clear();
            World.routines.Clear();
            World.destroys.Clear();
            World.nextFrame.Clear();
            World.touching.Clear();
            World.pendingScene = null;
            Time.timeScale = 1;
        }
    }

    static class World
    {
        internal const float Frame = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
        internal static HashSet<long> touching = new HashSet<long>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        internal static bool loading;
        internal static string pendingScene;
        internal static double time, realtime;
        static double fixedDue;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Invocation { public MonoBehaviour owner; public string method; public double at; public float rate; }
        internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator body; public double wakeAt; public bool realtime; }

        internal static IEnumerable<GameObject> Live() => objects.ToList().Where(g => !g.destroyed);

        internal static GameObject GameObjectOf(Object o) => o as GameObject ?? ((Component)o).gameObject;

        static IEnumerable<MonoBehaviour> Running() =>
            Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList())
                .Where(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy);

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message by name; an exception is logged as Unity logs it, and the loop goes on.</summary>
        internal static bool Call(MonoBehaviour b, string name, params object[] args)
        {
            var m = Method(b.GetType(), name);
            if (m == null) return false;
            var ps = m.GetParameters();
            if (ps.Length < args.Length) args = args.Take(ps.Length).ToArray();
            if (ps.Length != args.Length) return false;
            for (int i = 0; i < args.Length; i++)
                if (args[i] is IConvertible && !ps[i].ParameterType.IsInstanceOfType(args[i]))
                    try { args[i] = Convert.ChangeType(args[i], ps[i].ParameterType, System.Globalization.CultureInfo.InvariantCulture); }
                    catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
                    {
                        Debug.LogError(b.GetType().Name + "." + name + " takes a " + ps[i].ParameterType.Name + ", not \"" + args[i] + "\"");
                        return true;
                    }
            try
            {
                var result = m.Invoke(b, args);
                if (result is IEnumerator e) StartRoutine(b, name, e);
            }
            catch (TargetInvocationException ex) { LogException(ex.InnerException, b.GetType().Name + "." + name); }
            return true;
        }

        static void LogException(Exception ex, string where)
        {
            var at = ex.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Console.WriteLine("Exception: " + ex.GetType().Name + ": " + ex.Message + " (" + where + ") " + at);
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        static IEnumerable<GameObject> Hierarchy(GameObject g) => new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Hierarchy(c.gameObject)));

        internal static void Activated(GameObject g)
        {
            if (loading) return;
            foreach (var o in Hierarchy(g).Where(o => o.activeInHierarchy).ToList())
                foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
                    if (o.activeInHierarchy) Awake(b);
        }

        internal static void Deactivated(GameObject g)
        {
            var gone = new HashSet<GameObject>(Hierarchy(g));
            routines.RemoveAll(r => gone.Contains(r.owner.gameObject));
        }

        internal static void Detach(GameObject g)
        {
            foreach (var o in Hierarchy(g)) objects.Remove(o);
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var source = GameObjectOf(original);
            var copy = CloneTree(source, map, null);
            copy.name = source.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>().ToList())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (copy.activeInHierarchy) Activated(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, Transform parent)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            copy.transform.parent = parent;
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var clone = (Component)c.Copy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (var child in source.transform.children.ToList()) CloneTree(child.gameObject, map, copy.transform);
            return copy;
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            if (target is GameObject g && delay <= 0) g.dying = true;
            destroys.Add((target, time + delay));
        }

        internal static void DestroyNow(Object target)
        {
            if (Object.IsNull(target)) return;
            if (target is GameObject g)
            {
                g.transform.parent?.children.Remove(g.transform);
                foreach (var o in Hierarchy(g).ToList())
                {
                    foreach (var c in o.components) c.destroyed = true;
                    o.destroyed = true;
                    objects.Remove(o);
                }
            }
            else
            {
                target.destroyed = true;
                ((Component)target).gameObject.components.Remove((Component)target);
            }
            invokes.RemoveAll(i => i.owner.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, string name, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, name = name, body = body };
            routines.Add(r);
            Resume(r);
            return new Coroutine();
        }

        static void Resume(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception ex) { LogException(ex, r.owner.GetType().Name + "." + r.name); more = false; }
            if (!more) { routines.Remove(r); return; }
            switch (r.body.Current)
            {
                case WaitForSeconds w: r.realtime = false; r.wakeAt = time + w.seconds; break;
                case WaitForSecondsRealtime w: r.realtime = true; r.wakeAt = realtime + w.seconds; break;
                // Any other yield, such as null, a nested IEnumerator or a Coroutine, only sets
                // the routine to wake at the next routine pass, so nothing yielded is waited on,
                // unlike Unity, which waits for a yielded Coroutine or IEnumerator to finish.
                default: r.realtime = true; r.wakeAt = realtime; break;
            }
        }

        /// <summary>One frame: 0.02 s of unscaled time.</summary>
        internal static void Step()
        {
            realtime += Frame;
            StartPending();
            foreach (var answer in nextFrame.ToList())
            {
                nextFrame.Remove(answer);
                try { answer(); }
                catch (Exception ex) { LogException(ex, "callback"); }
            }
            fixedDue += Frame * Time.timeScale;
            while (fixedDue >= Frame - 1e-6)
            {
                fixedDue -= Frame;
                Time.deltaTime = Frame;
                foreach (var b in Running().Where(b => b.started).ToList()) Call(b, "FixedUpdate");
                Physics();
            }
            time += Frame * Time.timeScale;
            Time.deltaTime = Frame * Time.timeScale;
            foreach (var b in Running().Where(b => b.started).ToList()) Call(b, "Update");
            foreach (var i in invokes.Where(i => i.at <= time + 1e-6).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
                Call(i.owner, i.method);
            }
            foreach (var r in routines.Where(r => r.wakeAt < (r.realtime ? realtime : time) + 1e-6).ToList())
                if (routines.Contains(r)) Resume(r);
            foreach (var b in Running().Where(b => b.started).ToList()) Call(b, "LateUpdate");
            EndOfFrame();
        }

        static void StartPending()
        {
            foreach (var b in Running().Where(b => b.awoken && !b.started).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }
        }

        internal static void EndOfFrame()
        {
            foreach (var d in destroys.Where(d => d.at <= time + 1e-6).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            if (pendingScene == null) { StartPending(); return; }
            var scene = pendingScene;
            pendingScene = null;
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
            destroys.Clear();
            loading = true;
            // A scene name that no Scene call registered throws KeyNotFoundException here, unlike
            // Unity's LoadScene, which logs an error and loads nothing.
            scenes[scene]();
            loading = false;
            foreach (var g in Live().Where(g => g.activeInHierarchy).ToList())
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                    if (g.activeInHierarchy) Awake(b);
            StartPending();
        }

        static bool Live(Component c) => !c.destroyed && !c.gameObject.dying && c.gameObject.activeInHierarchy;

        /// <summary>Moves each body by its velocity, then sends OnTriggerEnter2D (or OnParticleCollision) for each pair of boxes that starts to overlap.</summary>
        static void Physics()
        {
            var live = Live().Where(g => g.activeInHierarchy).ToList();
            // Bodies move by velocity alone, with no gravity, drag or mass applied, unlike a
            // dynamic Rigidbody2D in Unity.
            foreach (var body in live.SelectMany(g => g.components.OfType<Rigidbody2D>()))
                body.position += body.velocity * Frame;
            var boxes = live.SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(c => c.enabled && !c.destroyed).ToList();
            var now = new HashSet<long>();
            var started = new List<(BoxCollider2D, BoxCollider2D)>();
            // Every pair of enabled boxes on different objects is tested, with no trigger flag,
            // Rigidbody2D or layer check, unlike Unity, which reports a trigger only when one
            // collider is a trigger and one has a Rigidbody2D; only entering is reported here,
            // never OnTriggerStay2D or OnTriggerExit2D.
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || !Overlap(a, b)) continue;
                    long key = ((long)Math.Min(a.id, b.id) << 32) | (uint)Math.Max(a.id, b.id);
                    now.Add(key);
                    if (!touching.Contains(key)) started.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in started)
            {
                if (!Live(a) || !Live(b) || !a.enabled || !b.enabled) continue;
                var particlesA = a.GetComponent<ParticleSystem>();
                var particlesB = b.GetComponent<ParticleSystem>();
                // A box on a particle system's object stands in for particle collisions: only the
                // other object gets OnParticleCollision, and nothing is sent when both have
                // particles, while Unity also sends it to the particle system's own scripts with
                // the hit object.
                if (particlesA != null || particlesB != null)
                {
                    if (particlesA != null && particlesB == null) Send(b.gameObject, "OnParticleCollision", a.gameObject);
                    if (particlesB != null && particlesA == null) Send(a.gameObject, "OnParticleCollision", b.gameObject);
                    continue;
                }
                Send(a.gameObject, "OnTriggerEnter2D", b);
                if (Live(a) && Live(b) && a.enabled && b.enabled) Send(b.gameObject, "OnTriggerEnter2D", a);
            }
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            // Boxes are axis-aligned and centred on the transform's position, with size used as it
            // is, so offset, scale and rotation are ignored, unlike Unity, which applies them.
            return Math.Abs(pa.x - pb.x) * 2 < a.size.x + b.size.x && Math.Abs(pa.y - pb.y) * 2 < a.size.y + b.size.y;
        }

        static void Send(GameObject g, string message, object arg)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                if (!b.destroyed && g.activeInHierarchy) Call(b, message, arg);
        }
    }
}
