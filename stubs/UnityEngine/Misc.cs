// Stand-in for the Unity engine (not the engine itself): Time, Screen, Input, Application, PlayerPrefs, Debug, audio, Animator, Camera, GUI, device classes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)EngineHost.now; } }
        public static float deltaTime { get { return EngineHost.DeltaTime; } }
        public static int frameCount { get { return EngineHost.frameCount; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Screen size is settable here with fixed 750 by 1334 defaults, whereas Unity's
        /// Screen.width and height are read-only and report the real display.
        /// </summary>
        public static int width { get; set; } = 750;
        public static int height { get; set; } = 1334;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        LeftShift = 304, RightShift = 303, LeftControl = 306, RightControl = 305, Menu = 319,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public static class Input
    {
        static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();   // key -> frame it went down
        static int ThisFrame { get { return EngineHost.frameCount; } }
        /// <summary>Host: holds (true) or releases (false) a key.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            lock (held)
            {
                if (down) { if (!held.ContainsKey(key)) held[key] = ThisFrame; }
                else held.Remove(key);
            }
        }
        internal static void ResetKeys() { lock (held) held.Clear(); }
        public static bool GetKey(KeyCode key) { lock (held) return held.ContainsKey(key); }
        /// <summary>True only in the frame the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) { lock (held) return held.TryGetValue(key, out int f) && f == ThisFrame; }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        static string dataPath_;
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool quitCalled { get; private set; }
        public static int targetFrameRate { get; set; } = -1;
        public static bool isPlaying { get { return true; } }
        public static string version { get; set; } = "1.0";
        public static readonly List<string> openedURLs = new List<string>();
        /// <summary>
        /// Unlike Unity's fixed per-application folder that persists between runs, this path is a
        /// fresh temporary directory, and ResetHost swaps in a new empty one.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath_ == null) NewDataPath();
                return dataPath_;
            }
        }
        /// <summary>
        /// Quit only sets quitCalled and ignores the exit code; Unity closes the player.
        /// </summary>
        public static void Quit() { quitCalled = true; }
        public static void Quit(int exitCode) { quitCalled = true; }
        static void NewDataPath()
        {
            dataPath_ = Path.Combine(Path.GetTempPath(), "unity-standin-" + Guid.NewGuid().ToString("N").Substring(0, 12));
            Directory.CreateDirectory(dataPath_);
        }
        internal static void ResetHost()
        {
            platform = RuntimePlatform.LinuxPlayer;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            quitCalled = false;
            lock (openedURLs) openedURLs.Clear();
            NewDataPath();
        }
    }

    /// <summary>
    /// Values stay in memory and are lost at exit, unlike Unity, which saves them to disk; with no
    /// SetString, GetString always returns its default.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        static T Get<T>(string key, T def) { lock (prefs) return prefs.TryGetValue(key, out object v) && v is T t ? t : def; }
        static void Set(string key, object v) { lock (prefs) prefs[key] = v; }
        public static bool HasKey(string key) { lock (prefs) return prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (prefs) prefs.Remove(key); }
        public static void DeleteAll() { lock (prefs) prefs.Clear(); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public interface ILogger
    {
        bool logEnabled { get; set; }
        LogType filterLogType { get; set; }
        void Log(object message);
        void Log(LogType logType, object message);
        void LogError(string tag, object message);
        void LogException(Exception exception);
    }

    public class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;
        public LogType filterLogType { get; set; } = LogType.Log;
        public void Log(object message) { Log(LogType.Log, message); }
        public void Log(LogType logType, object message)
        {
            if (!logEnabled || (logType != LogType.Exception && logType > filterLogType)) return;
            string s = message == null ? "Null" : message.ToString();
            if (logType == LogType.Log) Console.Out.WriteLine(s);
            else Console.Error.WriteLine(logType + ": " + s);
        }
        public void LogError(string tag, object message) { Log(LogType.Error, tag + ": " + message); }
        public void LogException(Exception exception) { Log(LogType.Exception, exception); }
    }

    public static class Debug
    {
        public static ILogger unityLogger { get; } = new Logger();
        public static void Log(object message) { unityLogger.Log(LogType.Log, message); }
        /// <summary>
        /// The context is dropped, whereas Unity uses it to highlight the object in the Editor.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogError(object message) { unityLogger.Log(LogType.Error, message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { unityLogger.LogException(exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
    }

    public sealed class AudioSource : Behaviour
    {
        [NonSerialized] bool playing;
        float m_Volume = 1f;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float pitch { get; set; } = 1f;
        public float time { get; set; }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        /// <summary>
        /// isPlaying stays true after a non-looping clip would have ended, unlike Unity; no audio
        /// is played, and Play(ulong) ignores its delay.
        /// </summary>
        public bool isPlaying { get { return playing && clip != null; } }
        public void Play() { playing = clip != null; }
        public void Play(ulong delay) { Play(); }
        public void Stop() { playing = false; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed { get; set; } = 1f;
        public string lastPlayed { get; private set; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void Play(string stateName) { lastPlayed = stateName; }
        public void Play(string stateName, int layer) { lastPlayed = stateName; }
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>
        /// Falls back to the first enabled camera with any tag when none is tagged MainCamera,
        /// whereas Unity returns null in that case.
        /// </summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var g in EngineHost.SceneObjectsInOrder())
                {
                    if (!g.activeInHierarchy) continue;
                    var c = g.GetComponent<Camera>();
                    if (c == null || !c.enabled) continue;
                    if (g.tag == "MainCamera") return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float w = Screen.width, h = Screen.height;
            if (orthographic)
                return new Vector3((v.x / (orthographicSize * aspect) + 1f) * 0.5f * w, (v.y / orthographicSize + 1f) * 0.5f * h, v.z);
            float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float z = Math.Abs(v.z) < 1e-6f ? 1e-6f : v.z;
            return new Vector3((v.x / (z * t * aspect) + 1f) * 0.5f * w, (v.y / (z * t) + 1f) * 0.5f * h, v.z);
        }
    }

    public class Renderer : Component
    {
        bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public Material material { get; set; }
    }
    public class MeshRenderer : Renderer { }

    public class GUIStyleState { public Texture2D background { get; set; } }
    public class GUIStyle
    {
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; wordWrap = other.wordWrap; normal = other.normal; }
        /// <summary>
        /// Estimates the size from the character count (0.6 of the font size wide per character,
        /// 1.2 high, size 13 if unset) instead of measuring a font as Unity does.
        /// </summary>
        public Vector2 CalcSize(GUIContent content)
        {
            float fs = fontSize > 0 ? fontSize : 13f;
            int len = content?.text?.Length ?? 0;
            return new Vector2(len * fs * 0.6f, fs * 1.2f);
        }
    }
    public sealed class GUISkin : Object
    {
        public GUIStyle label { get; set; } = new GUIStyle();
        public GUIStyle button { get; set; } = new GUIStyle();
        public GUIStyle box { get; set; } = new GUIStyle();
    }
    public class GUIContent
    {
        public string text { get; set; }
        public Texture image { get; set; }
        public GUIContent() { text = ""; }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; text = ""; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
        public static GUIContent none { get { return new GUIContent(); } }
    }

    public static class GUI
    {
        /// <summary>Host: every GUI.Label text drawn, in order.</summary>
        public static readonly List<string> drawnLabels = new List<string>();
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static int depth { get; set; }
        public static GUISkin skin { get; set; } = new GUISkin();
        public static void Label(Rect position, string text) { lock (drawnLabels) drawnLabels.Add(text); }
        public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
        public static void Label(Rect position, GUIContent content) { Label(position, content?.text); }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { Label(position, content?.text); }
        public static void Box(Rect position, string text) { }
        /// <summary>
        /// Always false, so no click is ever reported, unlike Unity; Box draws nothing and Label
        /// only records its text.
        /// </summary>
        public static bool Button(Rect position, string text) { return false; }
        internal static void ResetHost()
        {
            lock (drawnLabels) drawnLabels.Clear();
            color = backgroundColor = contentColor = Color.white;
            enabled = true; depth = 0;
            skin = new GUISkin();
        }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// A plain string, not the system clipboard that Unity reads and writes.
        /// </summary>
        public static string systemCopyBuffer { get; set; } = "";
    }

    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        protected void Record(string method) { lock (AndroidJavaClass.calls) AndroidJavaClass.calls.Add(className + "." + method); }
        /// <summary>
        /// No Java is reached: each call is only recorded in AndroidJavaClass.calls and returns
        /// default(T), unlike Unity, which calls through JNI.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) { Record(methodName); return default(T); }
        public void Call(string methodName, params object[] args) { Record(methodName); }
        public T CallStatic<T>(string methodName, params object[] args) { Record(methodName); return default(T); }
        public void CallStatic(string methodName, params object[] args) { Record(methodName); }
        public T Get<T>(string fieldName) { Record(fieldName); return default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>Host: "className.method" of every call made through a Java class or object.</summary>
        public static readonly List<string> calls = new List<string>();
        public AndroidJavaClass(string className) : base(className) { }
    }
}
