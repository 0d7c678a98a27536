// Stand-in for Unity's player services: PlayerPrefs (a real store kept in a file under
// persistentDataPath), Application (its settings come from the host or environment variables),
// Resources (text files from the output's Resources folder, blank placeholders for art),
// SceneManager (scenes are not written: the host builds a scene's objects on sceneLoaded) and
// Cursor.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> store = new Dictionary<string, JsonElement>();
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        internal static void Reload()
        {
            store = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                : new Dictionary<string, JsonElement>();
        }
        static void Set(string key, object value)
        {
            store[key] = JsonSerializer.SerializeToElement(value);
            // Each set, delete or clear writes the whole store to disk at once; Unity keeps
            // changes in memory until Save or quit.
            Save();
        }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
        }

        public static bool HasKey(string key) { return store.ContainsKey(key); }
        public static void DeleteKey(string key) { store.Remove(key); Save(); }
        public static void DeleteAll() { store.Clear(); Save(); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static string GetString(string key, string defaultValue = "")
        {
            return store.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }
        public static int GetInt(string key, int defaultValue = 0)
        {
            return store.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return store.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        }
    }

    public enum SystemLanguage { English, French, German, Spanish, Italian, Dutch, Unknown }
    public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, WindowsEditor, OSXEditor, LinuxEditor, IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>UNITY_PERSISTENT_DATA_PATH, else a folder under the user's data folder.</summary>
        public static string persistentDataPath { get; private set; }
        /// <summary>UNITY_APP_VERSION, else 1.0.0.</summary>
        public static string version { get; set; }
        /// <summary>UNITY_SYSTEM_LANGUAGE (English, French, German...), else the machine's culture.</summary>
        public static SystemLanguage systemLanguage { get; set; }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.Android; } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static string productName = "Game";
        public static string companyName = "";
        public static int targetFrameRate = -1;
        public static bool runInBackground;

        static Application() { Reset(null); }

        internal static void Reset(string path)
        {
            persistentDataPath = path ?? Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
            Directory.CreateDirectory(persistentDataPath);
            version = Environment.GetEnvironmentVariable("UNITY_APP_VERSION") ?? "1.0.0";
            string lang = Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE");
            if (lang == null || !Enum.TryParse(lang, out SystemLanguage l))
            {
                string iso = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                // Only French, German and English come from the culture; every other language,
                // Spanish included, gives Unknown, whereas Unity reports the device's language.
                l = iso == "fr" ? SystemLanguage.French : iso == "de" ? SystemLanguage.German : iso == "en" ? SystemLanguage.English : SystemLanguage.Unknown;
            }
            systemLanguage = l;
        }

        /// <summary>
        /// Quit only records a request for the host; Unity ends the player.
        /// </summary>
        public static void Quit() { Host.Requests.Add("Quit"); }
        /// <summary>
        /// The exit code is dropped here; Unity hands it to the process on quit.
        /// </summary>
        public static void Quit(int exitCode) { Quit(); }
        /// <summary>
        /// No browser opens; the address is only recorded for the host.
        /// </summary>
        public static void OpenURL(string url) { Host.Requests.Add("OpenURL:" + url); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public byte[] bytes { get; internal set; }
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        public static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            // A missing text file gives null as in Unity, but any other type, a plain Object
            // included, gets a blank instance where Unity returns null.
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = Directory.Exists(Path.GetDirectoryName(Path.Combine(Folder, path)))
                    ? Directory.GetFiles(Path.GetDirectoryName(Path.Combine(Folder, path)), Path.GetFileName(path) + ".*").FirstOrDefault()
                    : null;
                if (file != null) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file) };
                if (type == typeof(TextAsset)) return null;
            }
            // Art is not shipped: a blank placeholder named, as in Unity, after the file of its path.
            var art = (Object)Activator.CreateInstance(type, true);
            art.name = Path.GetFileName(path);
            return art;
        }
        /// <summary>
        /// Always empty here; Unity returns every asset of the type under the path.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
        public static void UnloadUnusedAssets() { }
    }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }
    public enum CursorLockMode { None, Locked, Confined }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool IsValid() { return name != null; }
    }

    public static class SceneManager
    {
        static Scene active;
        /// <summary>Every scene the game asked for, in order.</summary>
        public static readonly List<string> Loaded = new List<string>();
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static void Reset() { active = new Scene { name = "" }; Loaded.Clear(); sceneLoaded = null; }

        /// <summary>Names the scene the host builds without loading one.</summary>
        public static void SetActiveSceneName(string name) { active = new Scene { name = name }; }
        public static Scene GetActiveScene() { return active; }
        /// <summary>
        /// With no build list, an index becomes a name: index 2 loads Scene2.
        /// </summary>
        public static void LoadScene(int index) { LoadScene("Scene" + index); }
        public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Loaded.Add(name);
            if (mode == LoadSceneMode.Single) Host.UnloadScene();
            active = new Scene { name = name };
            Time.levelLoadTime = Time.time;
            // The load finishes and sceneLoaded fires inside this call; Unity completes it in a
            // later frame.
            sceneLoaded?.Invoke(active, mode);
        }
        public static AsyncOperation LoadSceneAsync(string name) { LoadScene(name); return new AsyncOperation(); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class UnityEventBase
    {
        public void RemoveAllListeners() { Clear(); }
        internal virtual void Clear() { }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        internal override void Clear() { calls.Clear(); }
        public void Invoke() { foreach (var c in calls.ToList()) c(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        internal override void Clear() { calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (var c in calls.ToList()) c(arg0); }
    }
}
