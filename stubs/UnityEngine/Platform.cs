// Stand-in for the Unity engine (not Unity): time, scenes, Resources, the player's folders and
// preferences, JSON, WWW for file:// paths, and Debug writing Player.log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// deltaTime is always 1/60 of a second in this stub, unlike Unity, where it is the measured
    /// length of the last frame.
    /// </summary>
    public static class Time
    {
        // A fixed step, never 0.
        public static float deltaTime { get { return 1f / 60f; } }

        private static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        // Real seconds since the program started; it goes on within a frame.
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
    }

    public static class Resources
    {
        // A prefab registered by the start, or the blank placeholder for any sprite.
        public static Object Load(string path)
        {
            // A Sprites/ path with no registered prefab yields the blank texture in this stub,
            // unlike Unity, where a path with no asset gives null.
            GameObject prefab = Engine.LoadPrefab(path);
            if (prefab != null) return prefab;
            return path.StartsWith("Sprites/") ? Texture2D.blank : null;
        }
    }

    public enum SystemLanguage { English, Portuguese }

    public static class Application
    {
        private static string dataPath;

        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "Game");
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
            set { dataPath = value; Directory.CreateDirectory(value); }
        }

        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static SystemLanguage systemLanguage
        {
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "pt" ? SystemLanguage.Portuguese : SystemLanguage.English; }
        }
    }

    // Kept in prefs.json in persistentDataPath.
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return values;
            }
        }

        public static string GetString(string key)
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : "";
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            // Every SetString rewrites the whole file in this stub, unlike Unity, which keeps
            // changes in memory until PlayerPrefs.Save or quit.
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
        }

        internal static void Reset() { values = null; }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json); }
    }

    public class WWW
    {
        public bool isDone { get; private set; }
        public string text { get; private set; }

        public WWW(string url)
        {
            text = File.ReadAllText(new Uri(url).LocalPath);
            isDone = true;
        }
    }

    public static class Debug
    {
        private static string logPath;
        private static StreamWriter writer;

        private static void Write(string level, object message)
        {
            string path = Path.Combine(Application.persistentDataPath, "Player.log");
            if (path != logPath)
            {
                if (writer != null) writer.Dispose();
                writer = new StreamWriter(path, true) { AutoFlush = true };
                logPath = path;
            }
            writer.WriteLine(level + message);
        }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded
        {
            add { Engine.sceneLoaded += value; }
            remove { Engine.sceneLoaded -= value; }
        }

        // Loads at the end of the frame.
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }

        public static Scene GetActiveScene() { return Engine.activeScene; }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    // Stand-in for the ad service: no ad is shown; the result comes back on the next frame, as
    // after a video. Finished unless a test sets another; a test may also clear isInitialized, so
    // that the service is not ready until Initialize runs again.
    public static class Advertisement
    {
        public static ShowResult result = ShowResult.Finished;

        public static bool isInitialized { get; set; }

        public static void Initialize(string gameId, bool testMode) { isInitialized = true; }

        public static bool IsReady() { return isInitialized; }

        public static bool IsReady(string placementId) { return isInitialized; }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ad " + placementId + ": " + result);
            ShowResult shown = result;
            Engine.Later(() => { if (options.resultCallback != null) options.resultCallback(shown); });
        }

        internal static void Reset()
        {
            isInitialized = false;
            result = ShowResult.Finished;
        }
    }
}
