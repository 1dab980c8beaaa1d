// Stand-in for Unity's static services: Application (settings for the platform and folders; OpenURL and Quit
// are printed), Time (follows Engine.RunFrame), Input (keys the example presses), PlayerPrefs (kept in a file
// under persistentDataPath), Resources (text assets from 002_LORROTEC/Resources, other assets as blank
// placeholders), Debug (prints), Screen, SystemInfo, Caching, WWW (local files only) and GUI (prints nothing).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum LogType { Error, Warning, Log, Exception }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string s_PersistentDataPath;

        /// <summary>A setting (the example reads it from the environment); Android by default, the game's target.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        /// <summary>
        /// Unity's persistentDataPath is read-only. Here it is a folder under the system temp path,
        /// and setting it creates the folder and makes PlayerPrefs reload its file.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "LORROTEC");
                    Directory.CreateDirectory(s_PersistentDataPath);
                }
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; Directory.CreateDirectory(value); PlayerPrefs.Reload(); }
        }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool HasQuit { get; private set; }

        /// <summary>
        /// The address is only printed; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[Application] OpenURL " + url); }
        /// <summary>
        /// The program keeps running after Quit. HasQuit, which Unity lacks, records the request.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("[Application] Quit");
            HasQuit = true;
        }

        /// <summary>
        /// The scene loads inside this call, before it returns. Unity finishes a non-async load in
        /// the next frame.
        /// </summary>
        public static void LoadLevel(int index) { Engine.LoadLevel(index, false, false); }
        public static AsyncOperation LoadLevelAsync(int index) { return Engine.LoadLevel(index, false, true); }
        public static AsyncOperation LoadLevelAdditiveAsync(int index) { return Engine.LoadLevel(index, true, true); }
    }

    public static class Time
    {
        static float s_TimeScale = 1f;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get { return time - s_LevelLoadTime; } }
        /// <summary>
        /// Fixed at 0.02 seconds, Unity's default, and read-only here, while Unity lets scripts set
        /// it.
        /// </summary>
        public static float fixedDeltaTime { get; } = 0.02f;
        public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = Math.Max(0f, value); } }
        static float s_LevelLoadTime;

        internal static void Advance(float realDelta)
        {
            unscaledDeltaTime = realDelta;
            deltaTime = realDelta * s_TimeScale;
            time += deltaTime;
            realtimeSinceStartup += realDelta;
        }

        internal static void OnLevelLoaded() { s_LevelLoadTime = time; }

        /// <summary>Time that passes while the app is paused: only the real-time clock moves.</summary>
        internal static void Sleep(float seconds) { realtimeSinceStartup += seconds; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

        /// <summary>Presses a key for the next frame (the example's `key` command: the phone's back button is Escape).</summary>
        public static void PressKey(KeyCode key) { s_Down.Add(key); }
        internal static void EndFrame() { s_Down.Clear(); }

        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
    }

    /// <summary>The keys the game reads: the phone's back button (Escape) and a joystick's back button.</summary>
    public enum KeyCode { Escape = 27, JoystickButton1 = 331 }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Reload() { s_Values = null; }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = new Dictionary<string, object>();
                    string path = FilePath;
                    if (File.Exists(path))
                    {
                        foreach (var pair in JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }))
                        {
                            s_Values[pair.Key] = pair.Value is long l ? (object)(int)l : pair.Value is double d ? (object)(float)d : pair.Value;
                        }
                    }
                }
                return s_Values;
            }
        }

        /// <summary>
        /// Every Set writes the whole file at once. Unity keeps changes in memory until Save or the
        /// application quits.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented)); }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Type> s_Kinds = new Dictionary<string, Type>
        {
            { ".json", typeof(TextAsset) }, { ".txt", typeof(TextAsset) }, { ".xml", typeof(TextAsset) }, { ".bytes", typeof(TextAsset) }, { ".csv", typeof(TextAsset) },
            { ".prefab", typeof(GameObject) }, { ".controller", typeof(RuntimeAnimatorController) }, { ".png", typeof(Texture2D) },
            { ".mat", typeof(Material) }, { ".wav", typeof(AudioClip) }, { ".mp3", typeof(AudioClip) },
        };
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        /// <summary>The game's Resources folder: 002_LORROTEC/Resources, copied beside the program.</summary>
        public static string Root { get; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        /// <summary>A file's extension says what asset it is, as in Unity; a file that holds no text is a blank
        /// placeholder of its kind (missing art).</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f))
            {
                if (!s_Kinds.TryGetValue(Path.GetExtension(file).ToLowerInvariant(), out Type kind) || !systemTypeInstance.IsAssignableFrom(kind)) continue;
                string key = file + "|" + kind.Name;
                if (s_Loaded.TryGetValue(key, out Object cached) && cached != null) return cached;
                Object asset = kind == typeof(GameObject) ? Engine.CreatePrefab(Path.GetFileName(path)) : (Object)Activator.CreateInstance(kind, true);
                asset.name = Path.GetFileName(path);
                if (asset is TextAsset text) text.m_Text = File.ReadAllText(file);
                s_Loaded[key] = asset;
                return asset;
            }
            return null;
        }

        /// <summary>
        /// Finishes at once and unloads nothing, while Unity frees unused assets over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(message, LogType.Log); }
        public static void LogWarning(object message) { Write(message, LogType.Warning); }
        public static void LogError(object message) { Write(message, LogType.Error); }
        public static void LogException(Exception exception) { Write(exception, LogType.Exception); }

        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
        }
    }

    public static class Screen
    {
        public static int width { get; } = 1280;
        public static int height { get; } = 720;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Headless"; } }
        public static string operatingSystem { get { return "Android OS (stand-in)"; } }
    }

    public static class Caching
    {
        /// <summary>
        /// Deletes nothing and always returns true, while Unity's clears its download cache.
        /// </summary>
        public static bool CleanCache()
        {
            Console.WriteLine("[Caching] CleanCache");
            return true;
        }
    }

    /// <summary>Reads local files only (file:// or a path); any other address fails as offline. It holds
    /// nothing once read, so Dispose has nothing to release.</summary>
    public class WWW : IDisposable
    {
        /// <summary>
        /// The file is read whole inside the constructor, so isDone is already true when it
        /// returns, while Unity's WWW downloads in the background. The texture is a blank Texture2D
        /// for any file, not a decoded image.
        /// </summary>
        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (File.Exists(path))
            {
                bytes = File.ReadAllBytes(path);
                text = System.Text.Encoding.UTF8.GetString(bytes);
                texture = new Texture2D { name = Path.GetFileNameWithoutExtension(path) };
            }
            else error = "Could not resolve host: " + url;
            isDone = true;
        }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public string text { get; private set; }
        public byte[] bytes { get; private set; }
        public Texture2D texture { get; private set; }
        /// <summary>
        /// Uri.EscapeDataString writes a space as %20, while Unity's EscapeURL writes +.
        /// </summary>
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public void Dispose() { }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { }
    }
}
