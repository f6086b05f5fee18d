// Stand-in for the Unity player loop: frames, lifecycle messages, coroutines, destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly SortedDictionary<string, object> Prefs = new SortedDictionary<string, object>();
        public static bool Stopped;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
        internal static readonly Dictionary<KeyCode, int> keys = new Dictionary<KeyCode, int>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static string activeScene = "", pendingScene;
        static bool building;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float due;
        }

        internal static void Log(string line)
        {
            if (!building) Console.WriteLine(line);
        }

        internal static object Send(MonoBehaviour b, string method, object arg = null)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            var args = m?.GetParameters().Length == 1 ? new[] { arg } : null;
            return m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b && b.enabled) Send(b, "OnEnable");
        }

        internal static IEnumerable<Component> Find(Type type) =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components).Where(type.IsInstanceOfType);

        static IEnumerable<MonoBehaviour> Live() =>
            objects.ToList().Where(o => o && o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b && b.gameObject.activeSelf);

        internal static void Step(Routine r)
        {
            routines.Remove(r);
            if (!r.owner || !r.body.MoveNext()) return;
            r.frame = Time.frameCount;
            r.due = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            routines.Add(r);
        }

        /// <summary>
        /// Sends no OnDisable or OnDestroy to the removed behaviours, unlike Unity, which calls
        /// them on destroy.
        /// </summary>
        internal static void Remove(Object target, bool print = true)
        {
            if (!target) return;
            target.destroyed = true;
            if (target is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)target;
            if (print) Log("x " + go.name);
            objects.Remove(go);
            foreach (var comp in go.components) comp.destroyed = true;
            foreach (var child in objects.Where(o => o.transform.parent == go.transform).ToList()) Remove(child, false);
        }

        // Returns whether the frame ended with a scene load.
        public static bool Frame(float seconds)
        {
            Time.frameCount++;
            Time.unscaledTime += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            // Awake runs here, at the start of the next frame. Unity runs it when the object is
            // created or its scene loads.
            foreach (var b in Live().Where(b => !b.awoken)) Wake(b);
            foreach (var b in Live().Where(b => !b.started && b.enabled))
            {
                b.started = true;
                if (Send(b, "Start") is IEnumerator e) b.StartCoroutine(e);
            }
            foreach (var b in Live().Where(b => b.started && b.enabled)) Send(b, "Update");
            foreach (var r in routines.Where(r => r.frame < Time.frameCount && r.due <= Time.time).ToList()) Step(r);
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(d);
                Remove(d.target);
            }
            return pendingScene != null && Load();
        }

        static bool Load()
        {
            var name = pendingScene;
            pendingScene = null;
            // An unregistered name only logs and keeps the current scene; Unity logs an error that
            // the scene is not in the build.
            if (!Scenes.TryGetValue(name, out var build))
            {
                Log("no scene " + name);
                return false;
            }
            foreach (var o in objects.Where(o => !o.keep).ToList()) Remove(o, false);
            activeScene = name;
            Log("scene " + name);
            building = true;
            try { build(); } finally { building = false; }
            return true;
        }

        public static void Run(float seconds)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds / 0.02f)); i > 0; i--) Frame(0.02f);
        }

        public static void Press(KeyCode key) => keys[key] = Time.frameCount + 1;

        public static void Reset()
        {
            foreach (var o in objects.ToList()) Remove(o, false);
            destroys.Clear();
            routines.Clear();
            Prefs.Clear();
            Time.timeScale = 1f;
            pendingScene = null;
            activeScene = "";
            Stopped = false;
        }
    }
}
