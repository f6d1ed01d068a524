// Stand-in for Unity's services: Time, Application, Input, Event, Debug, SceneManager/AsyncOperation, WWW, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static float frameDelta;
        internal static bool inFixedStep;
        public static float time { get; internal set; }
                public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
        public static float deltaTime { get => inFixedStep ? fixedDeltaTime : frameDelta; internal set => frameDelta = value; }
        internal static void Reset() { time = frameDelta = 0; frameCount = 0; timeScale = 1; fixedDeltaTime = Engine.FrameTime; }
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        /// <summary>Environment variable that points persistentDataPath elsewhere (a fresh folder per try or test).</summary>
        public const string DataPathVariable = "GAME_PERSISTENT_DATA_PATH";
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>The host plays the game as the phone it is built for.</summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/');
        public static string streamingAssetsPath => dataPath + "/assets";
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(DataPathVariable);
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "fruit-game");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }
    }

    public enum KeyCode { None, Space, Escape, A, B, H, O, Q }

    public static class Input
    {
        static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
        static readonly HashSet<int> pendingUps = new HashSet<int>(), ups = new HashSet<int>();
        internal static readonly Queue<Event> pendingEvents = new Queue<Event>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonUp(int button) => ups.Contains(button);
        internal static void Press(KeyCode key) => pendingKeys.Add(key);
        internal static void MouseEvent(EventType type, Vector2 position, int button = 0)
        {
            pendingEvents.Enqueue(new Event { type = type, mousePosition = position, button = button });
            if (type == EventType.MouseUp) pendingUps.Add(button);
        }
        internal static void BeginFrame()
        {
            keys.Clear(); keys.UnionWith(pendingKeys); pendingKeys.Clear();
            ups.Clear(); ups.UnionWith(pendingUps); pendingUps.Clear();
            // Only one queued event becomes Event.current a frame, so a press and its release
            // reach OnGUI on separate frames; Unity calls OnGUI once per event.
            Event.current = pendingEvents.Count > 0 ? pendingEvents.Dequeue() : null;
            if (Event.current != null) mousePosition = Event.current.mousePosition;
        }
        internal static void EndFrame() { Event.current = null; }
        internal static void Reset() { pendingKeys.Clear(); keys.Clear(); pendingUps.Clear(); ups.Clear(); pendingEvents.Clear(); Event.current = null; }
    }

    public enum EventType { MouseDown = 0, MouseUp = 1, Repaint = 7, mouseDown = 0, mouseUp = 1 }

    public class Event
    {
        public static Event current { get; internal set; }
        public EventType type;
        public Vector2 mousePosition;
        public int button;
    }

    public static partial class Engine
    {
        public static void KeyDown(KeyCode key) => Input.Press(key);
        /// <summary>A mouse press and release DX pixels apart on two frames, as OnGUI and GetMouseButtonUp see them.</summary>
        public static void Swipe(float dx)
        {
            Vector2 from = new Vector2(Screen.width / 2f, Screen.height / 2f);
            Input.MouseEvent(EventType.MouseDown, from);
            Input.MouseEvent(EventType.MouseUp, from + new Vector2(dx, 0));
        }
    }

    public static class Debug
    {
        static void Write(string kind, object message) => Console.Out.WriteLine(kind + message);
        public static void Log(object message) => Write("", message);
        public static void Log(object message, Object context) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogWarning(object message, Object context) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogError(object message, Object context) => Write("Error: ", message);
    }

    public class AsyncOperation : YieldInstruction
    {
        int frames, activationFrames;
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; private set; }
        /// <summary>Rises a tenth a frame and holds at exactly 0.9 until activation, as Unity's does.</summary>
        public float progress => isDone ? 1f : frames >= 9 ? 0.9f : frames / 10f;
        internal void Tick() => frames++;
        /// <summary>Once allowed, activation takes a couple of frames more, as Unity's does.</summary>
        internal bool ReadyToActivate() => allowSceneActivation && frames >= 9 && ++activationFrames > 3;
        internal void Complete() => isDone = true;
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName, null);
            public static AsyncOperation LoadSceneAsync(string sceneName)
            {
                var op = new AsyncOperation();
                return Engine.RequestScene(sceneName, op) ? op : null;
            }
        }
    }

    /// <summary>Reads "jar:file://&lt;dataPath&gt;!/&lt;entry&gt;" as the file &lt;dataPath&gt;/&lt;entry&gt;, or a plain file path.</summary>
    public class WWW
    {
        public byte[] bytes { get; }
        /// <summary>
        /// isDone is always true here and the constructor reads the file at once, unlike Unity's
        /// WWW, which loads over later frames; a missing or unreadable file gives empty bytes.
        /// </summary>
        public bool isDone => true;
        public WWW(string url)
        {
            string path = url.StartsWith("jar:file://") ? url.Substring(11).Replace("!/", "/") : url.StartsWith("file://") ? url.Substring(7) : url;
            try { bytes = File.ReadAllBytes(path); }
            catch (IOException) { bytes = new byte[0]; }
        }
    }

    /// <summary>Kept in a file under persistentDataPath, one "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom)
                        ? File.ReadAllLines(loadedFrom).Where(l => l.Contains('=')).ToDictionary(l => Unescape(l.Substring(0, l.IndexOf('='))), l => Unescape(l.Substring(l.IndexOf('=') + 1)))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("=", "\\e");
        static string Unescape(string s) => s.Replace("\\e", "=").Replace("\\n", "\n").Replace("\\\\", "\\");

        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "=" + Escape(p.Value)));
        /// <summary>
        /// This stub writes the file on every set; Unity keeps values in memory until Save or quit.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => Set(key, value);
        public static void DeleteAll() { Values.Clear(); Save(); }
        internal static void Reset() { values = null; }
    }
}
