// Stand-in for the Unity engine: time, input, cursor, log, coroutine waits, and the small player loop
// that the example drives: it sends the scripts their messages frame by frame, runs their coroutines,
// keeps the contacts between colliders and loads scenes through the builders it is given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 1/50 s here, while Unity's deltaTime is the measured length of
        /// each frame.
        /// </summary>
        public static float deltaTime => 1f / Engine.rate;
        public static float time { get; internal set; }
    }

    /// <summary>
    /// Only E exists here, while Unity's KeyCode names every key.
    /// </summary>
    public enum KeyCode { E }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>
        /// An axis that was never set gives 0 here, while Unity throws for a name not defined in
        /// its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0f;

        // The host's part: the keys held and the axes moved.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
                held.Add(key);
            else
                held.Remove(key);
        }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState = CursorLockMode.None;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal long frame;
        internal float resumeAt;
        internal bool done;
    }

    public static class Engine
    {
        public const int rate = 50;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string scene { get; private set; }
        internal static string pending;
        static long frames;
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(Collider, Collider)> contacts = new List<(Collider, Collider)>();

        public static GameObject Find(string name) => objects.Find(o => o.name == name);

        // Drops the old scene, has the builder make the new one, then wakes its scripts.
        public static void Load(string name)
        {
            pending = null;
            if (!scenes.TryGetValue(name, out var build))
            {
                Console.WriteLine($"scene {name} is not built");
                return;
            }
            objects.Clear();
            routines.Clear();
            contacts.Clear();
            scene = name;
            build();
            Console.WriteLine("scene: " + name);
            Wake();
        }

        public static void Run(float seconds)
        {
            for (long n = (long)Math.Round(seconds * rate); n > 0; n--)
                Frame();
        }

        public static void Frame()
        {
            frames++;
            Time.time = (float)(frames / (double)rate);
            Wake();
            // FixedUpdate runs exactly once per frame here, before the trigger stays and Update.
            // Unity runs it on its own fixed step, zero or more times per frame.
            Send("FixedUpdate");
            foreach (var (a, b) in contacts.ToArray())
                if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                {
                    Send(a.gameObject, "OnTriggerStay", b);
                    Send(b.gameObject, "OnTriggerStay", a);
                }
            Send("Update");
            foreach (var routine in routines.ToArray())
                if (!routine.done && Ready(routine))
                    Step(routine);
            routines.RemoveAll(r => r.done);
            if (pending != null)
                Load(pending);
        }

        // Starts or stops the overlap of two objects' colliders; false when there is no such change.
        public static bool Touch(GameObject a, GameObject b, bool touching)
        {
            var pair = (a.GetComponent<Collider>(), b.GetComponent<Collider>());
            if (pair.Item1 == null || pair.Item2 == null || !a.activeInHierarchy || !b.activeInHierarchy)
                return false;
            int known = contacts.FindIndex(c => c == pair || c == (pair.Item2, pair.Item1));
            if (touching == known >= 0)
                return false;
            if (touching)
                contacts.Add(pair);
            else
                contacts.RemoveAt(known);
            string message = touching ? "OnTriggerEnter" : "OnTriggerExit";
            Send(a, message, pair.Item2);
            Send(b, message, pair.Item1);
            return true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Coroutine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
            return routine;
        }

        // What goes inactive loses its coroutines and its contacts, with no OnTriggerExit.
        internal static void Prune()
        {
            foreach (var routine in routines)
                if (!routine.owner.gameObject.activeInHierarchy)
                    routine.done = true;
            contacts.RemoveAll(c => !c.Item1.gameObject.activeInHierarchy || !c.Item2.gameObject.activeInHierarchy);
        }

        static void Step(Coroutine routine)
        {
            if (!routine.body.MoveNext())
            {
                routine.done = true;
                return;
            }
            routine.frame = frames;
            if (routine.body.Current is WaitForSeconds wait)
                routine.resumeAt = Time.time + wait.seconds;
        }

        static bool Ready(Coroutine routine) => frames > routine.frame && routine.body.Current switch
        {
            WaitForSeconds => Time.time >= routine.resumeAt - 1e-4f,
            WaitUntil until => until.predicate(),
            _ => true,
        };

        static MonoBehaviour[] Behaviours() => objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();

        /// <summary>
        /// Awake and Start run only when a scene loads and at the top of each frame. A component
        /// added or an object activated mid-frame waits for the next frame, whereas Unity calls
        /// Awake at once.
        /// </summary>
        static void Wake()
        {
            foreach (var behaviour in Behaviours())
                if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            foreach (var behaviour in Behaviours())
                if (!behaviour.started && behaviour.isActiveAndEnabled)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
        }

        static void Send(string message)
        {
            foreach (var behaviour in Behaviours())
                if (behaviour.started && behaviour.isActiveAndEnabled)
                    Call(behaviour, message);
        }

        static void Send(GameObject target, string message, Collider other)
        {
            foreach (var behaviour in target.GetComponents<MonoBehaviour>())
                if (behaviour.isActiveAndEnabled)
                    Call(behaviour, message, other);
        }

        static void Call(MonoBehaviour behaviour, string message, params object[] args)
        {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
