// Stand-in for the Unity player: Engine is the host's entry (scene builders, frames, what a player
// notices), with Time, Application, Input, Screen, PlayerPrefs, Debug and Random as the scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        class Timer
        {
            public MonoBehaviour owner;
            public double due;
            public int frame;
            public string method;
            public IEnumerator routine;
        }

        /// <summary>Real seconds a frame lasts; the host steps frames of this length.</summary>
        public static float frameTime = 0.02f;
        /// <summary>The builder that makes each scene, by the name Application.LoadLevel takes.</summary>
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>Every line printed for the player since the host last cleared it.</summary>
        public static List<string> log = new List<string>();
        /// <summary>The objects of the loaded scene, in the order they were made.</summary>
        public static List<GameObject> objects = new List<GameObject>();
        internal static bool wired;
        internal static string pendingScene;
        static List<Timer> timers = new List<Timer>();
        static double now;
        static int frame;

        public static void Print(string line)
        {
            Console.WriteLine(line);
            log.Add(line);
        }

        /// <summary>
        /// Ends the current scene, has the builder make the new one, then wakes its active scripts.
        /// </summary>
        public static void Load(string scene)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) Object.Destroy(go);
            objects.Clear();
            timers.Clear();
            pendingScene = null;
            wired = false;
            Application.loadedLevelName = scene;
            Print("scene " + scene);
            scenes[scene]();
            wired = true;
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) go.Enable();
        }

        public static void Step(float seconds)
        {
            for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            frame++;
            // deltaTime is a fixed step of frameTime times timeScale, whereas Unity measures each
            // frame's real duration.
            Time.deltaTime = frameTime * Time.timeScale;
            now += Time.deltaTime;
            List<MonoBehaviour> live = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in live)
            {
                if (b.Running && !b.started)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
            foreach (MonoBehaviour b in live) if (b.Running && b.started) b.Call("Update");
            foreach (Timer t in timers.Where(t => t.frame <= frame && t.due <= now + Time.deltaTime / 2).OrderBy(t => t.due).ToList())
            {
                if (!timers.Remove(t) || t.owner.destroyed) continue;
                if (t.routine != null) Resume(t.owner, t.routine);
                else t.owner.Call(t.method);
            }
            // OnGUI runs once per frame after timers here, whereas Unity may call it several times
            // a frame, once per GUI event.
            foreach (MonoBehaviour b in live) if (b.Running) b.Call("OnGUI");
            Input.down.Clear();
            if (pendingScene != null) Load(pendingScene);
        }

        public static void KeyDown(KeyCode key)
        {
            Input.held.Add(key);
            Input.down.Add(key);
        }

        public static void KeyUp(KeyCode key)
        {
            Input.held.Remove(key);
        }

        internal static void Schedule(MonoBehaviour owner, double seconds, string method, IEnumerator routine)
        {
            timers.Add(new Timer { owner = owner, due = now + seconds, frame = frame + 1, method = method, routine = routine });
        }

        // Runs a coroutine to its next yield: WaitForSeconds waits in scaled time, anything else a frame.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            Schedule(owner, wait == null ? 0 : wait.seconds, null, routine);
        }

        internal static void StopCoroutines(Component owner)
        {
            timers.RemoveAll(t => t.owner == owner && t.routine != null);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        public static bool isPlaying = true;

        /// <summary>The scene changes at the end of this frame.</summary>
        public static void LoadLevel(string name)
        {
            if (Engine.scenes.ContainsKey(name)) Engine.pendingScene = name;
            else Debug.LogError("Level '" + name + "' couldn't be loaded: it is not in the build.");
        }

        public static void OpenURL(string url)
        {
            Engine.Print("open " + url);
        }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1280 by 720 in this stub, whereas Unity reports the real
        /// screen or window size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print(message.ToString());
        }

        public static void LogError(object message)
        {
            Engine.Print("error: " + message);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    /// <summary>
    /// Saved ints and floats; with a file set, they are written there at once and read back next run.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')))
            {
                if (p[0] == "i") values[p[1]] = int.Parse(p[2], CultureInfo.InvariantCulture);
                else values[p[1]] = float.Parse(p[2], CultureInfo.InvariantCulture);
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            // Each set writes the file at once, whereas Unity keeps changes in memory until Save
            // or quit.
            values[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        public static void Save()
        {
            if (file == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, values.Select(p => (p.Value is int ? "i\t" : "f\t") + p.Key + "\t" + ((IFormattable)p.Value).ToString(null, CultureInfo.InvariantCulture)));
        }
    }
}
