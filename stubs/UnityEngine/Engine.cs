// Stand-in for the Unity engine's player loop and scene loading, with Time, Debug, PlayerPrefs, Input and Random.
// The host registers a builder for each scene, loads one and runs frames of 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Dictionary<string, Action> Scenes = new();
        public static readonly List<GameObject> Objects = new();
        internal static readonly List<Object> doomed = new();
        internal static readonly List<Routine> routines = new();
        internal static string scene, next;
        internal static bool loading;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float at;
        }

        /// <summary>Every object not kept by DontDestroyOnLoad goes, then the scene's objects are built and only
        /// then get Awake and OnEnable.</summary>
        public static void Load(string name)
        {
            next = null;
            foreach (var g in Objects.ToList()) if (g.transform.parent == null && !g.keep) Remove(g);
            scene = name;
            loading = true;
            if (Scenes.TryGetValue(name, out var build)) build();
            loading = false;
            foreach (var g in Objects.ToList())
                if (g.activeInHierarchy) g.components.Where(c => !c.awoken).ToList().ForEach(Enable);
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            var due = routines.ToList();
            var live = Objects.SelectMany(g => g.components).ToList();
            foreach (var c in live.Where(c => !c.started && Runs(c)))
            {
                c.started = true;
                Call(c, "Start");
            }
            foreach (var c in live) if (c.started && Runs(c)) Call(c, "Update");
            foreach (var r in due) if (routines.Contains(r) && Time.time >= r.at - 1e-4f) Step(r);
            Input.down = false;
            foreach (var o in doomed.ToList())
            {
                if (o is GameObject g) Remove(g);
                else if (o is Component c && c.gameObject.components.Remove(c))
                {
                    c.destroyed = true;
                    routines.RemoveAll(r => r.owner == c);
                }
            }
            doomed.Clear();
            if (next != null) Load(next);
        }

        /// <summary>A tap at this screen point in the next frame.</summary>
        public static void Tap(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.down = true;
        }

        static bool Runs(Component c) => c.gameObject.activeInHierarchy && !(c is Behaviour b && !b.enabled);

        static void Remove(GameObject g)
        {
            g.transform.parent = null;
            foreach (var o in g.Tree().ToList())
            {
                o.destroyed = true;
                Objects.Remove(o);
                o.components.ForEach(c => c.destroyed = true);
                routines.RemoveAll(r => r.owner.gameObject == o);
            }
        }

        internal static void Enable(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (!(c is Behaviour b) || b.enabled) Call(c, "OnEnable");
        }

        internal static void Step(Routine r)
        {
            if (!r.routine.MoveNext()) routines.Remove(r);
            else r.at = r.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        /// <summary>Calls the method of that name, private or public, if the script has one.</summary>
        internal static object Call(object target, string name, params object[] args)
        {
            var key = (target.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
            return m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Engine.next = name;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; internal set; }
        /// <summary>
        /// Every frame lasts exactly timeScale/60 seconds here, whereas in Unity deltaTime is the
        /// measured length of the last frame, scaled by timeScale.
        /// </summary>
        public static float deltaTime => timeScale / 60;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Input
    {
        internal static bool down;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// This stub never returns max, as NextDouble stays below 1; Unity's float Range can return
        /// max too.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>Kept in a file in the working folder, so that a later start sees what was saved.</summary>
    public static class PlayerPrefs
    {
        const string file = "playerprefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        /// <summary>
        /// Every set rewrites the whole file playerprefs.txt in the working folder at once; Unity
        /// keeps these values in platform storage and writes them on quit or on PlayerPrefs.Save.
        /// </summary>
        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.next = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Engine.scene };
    }
}

namespace UnityEngine.UI
{
    // Only so that a script's `using UnityEngine.UI;` compiles.
    class Placeholder
    {
    }
}
