// A plain stand-in for the Unity engine, not a rebuild: the frame loop a host drives, and the
// static services and value types the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side: scenes registered in build order, one frame at a time, and whether the
    /// game called Application.Quit.
    /// </summary>
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float resumeAt;
        }

        internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
        static List<Routine> routines = new List<Routine>();
        internal static int pendingLevel = -1;
        internal static bool quitCalled;
        public static bool quit { get; private set; }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>
        /// Start for behaviours not yet started, Update for the rest, then the coroutines; a level
        /// load or a quit asked for during the frame takes effect at its end.
        /// </summary>
        public static void Frame(float deltaTime, KeyCode key = KeyCode.None, bool mouseDown = false)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            Input.key = key;
            Input.mouseDown = mouseDown;
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in Behaviours().Where(b => b.started))
                Send(b, "Update");
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && r.frame < Time.frameCount && Time.time >= r.resumeAt)
                    Step(r);
            Input.key = KeyCode.None;
            Input.mouseDown = false;
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                GameObject.scene.Clear();
                routines.Clear();
                Application.loadedLevel = level;
                scenes[level].build();
            }
            quit = quitCalled;
        }

        static List<MonoBehaviour> Behaviours() => GameObject.scene.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        internal static object Send(MonoBehaviour target, string message)
        {
            var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(target, null);
        }

        internal static void Awaken()
        {
            foreach (var b in GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
        }

        internal static void StopInactive() => routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body, frame = Time.frameCount };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
                routines.Remove(routine);
            else if (routine.body.Current is WaitForSeconds wait)
                routine.resumeAt = Time.time + wait.seconds;
        }
    }

    public static class Application
    {
        public static int loadedLevel;
        public static void LoadLevel(int index) => Engine.pendingLevel = index;
        public static void LoadLevel(string name) => Engine.pendingLevel = Engine.scenes.FindIndex(s => s.name == name);
        public static void Quit() => Engine.quitCalled = true;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static KeyCode key;
        internal static bool mouseDown;
        public static bool GetKey(KeyCode code) => code != KeyCode.None && code == key;
        // A key here is pressed for one frame only, so it is down on every frame it is held.
        public static bool GetKeyDown(KeyCode code) => GetKey(code);
        /// <summary>
        /// Only button 0 can read as down here, whereas Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public static class Time
    {
        public static float deltaTime, time;
        public static int frameCount;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to standard error, unlike Unity, which writes them to its console and player
        /// log; the tests capture them there.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>Kept for the run, across scene loads; a missing key reads as 0 or "".</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) => prefs.TryGetValue(key, out var value) && value is int i ? i : 0;
        public static string GetString(string key) => prefs.TryGetValue(key, out var value) && value is string s ? s : "";
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    /// <summary>Reads Resources/ next to the build, where the build copies src/Resources.</summary>
    public static class Resources
    {
        /// <summary>
        /// Reads a .txt file from disk and throws when it is missing, where Unity's Resources.Load
        /// returns null for a missing asset.
        /// </summary>
        public static T Load<T>(string path) where T : Object => new TextAsset
        {
            name = path,
            text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt"))
        } as T;
    }

    public struct Vector3
    {
        public float x, y, z;

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }
}
