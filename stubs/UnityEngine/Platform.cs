// Stand-in for Unity's platform services (UnityEngine, UnityEngine.SceneManagement, UnityEngine.SocialPlatforms):
// Application, PlayerPrefs kept in a file, Screen, Handheld (logs), WWW (real http and file reads),
// scene loading through the one hook host/ registers, and Social forwarding to the active platform.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, Android, IPhonePlayer, WebGLPlayer }
    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
    public enum AndroidActivityIndicatorStyle { DontShow, Large, InversedLarge, Small, InversedSmall }

    public static class Application
    {
        static string _dataPath;
        public static string productName { get; set; } = "Farming";
        public static string companyName { get; set; } = "DefaultCompany";
        public static string identifier { get; set; } = "com.DefaultCompany.Farming";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Settable here and defaulting to a folder under the user's local application data; in
        /// Unity persistentDataPath is read-only and chosen by the platform.
        /// </summary>
        public static string persistentDataPath
        {
            get => _dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), companyName, productName);
            set => _dataPath = value;
        }
        /// <summary>
        /// Only logs the URL, whereas Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void Quit() { Debug.Log("Application.Quit"); Engine.Quit = true; }
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080, whereas Unity reports the current screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null && loadedFrom == FilePath) return values;
                loadedFrom = FilePath;
                values = new Dictionary<string, string>();
                if (File.Exists(loadedFrom))
                    foreach (var line in File.ReadAllLines(loadedFrom))
                    {
                        var i = line.IndexOf('\t');
                        if (i > 0) values[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
                    }
                return values;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
        /// <summary>
        /// Every set rewrites the whole file at once, whereas Unity keeps changes in memory until
        /// Save or quitting.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
        }
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
    }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode mode)
        {
            Debug.Log("Handheld.PlayFullScreenMovie: " + path + " (no video device)");
            return true;
        }
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Debug.Log("Handheld.SetActivityIndicatorStyle: " + style);
        public static void StartActivityIndicator() => Debug.Log("Handheld.StartActivityIndicator");
    }

    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient http = new HttpClient();
        readonly Task<byte[]> task;
        public string url { get; }

        public WWW(string url)
        {
            this.url = url;
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri)) uri = new Uri(Path.Combine(AppContext.BaseDirectory, url));
            try { task = uri.IsFile ? Task.FromResult(File.ReadAllBytes(uri.LocalPath)) : http.GetByteArrayAsync(uri); }
            catch (Exception e) { task = Task.FromException<byte[]>(e); }
        }

        public bool isDone => task.IsCompleted;
        /// <summary>
        /// Only 0 or 1, whereas Unity reports partial download progress.
        /// </summary>
        public float progress => isDone ? 1 : 0;
        public override bool keepWaiting => !isDone;
        public string error => task.IsFaulted ? task.Exception.GetBaseException().Message : null;
        public byte[] bytes => isDone && !task.IsFaulted ? task.Result : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public Texture2D texture
        {
            get
            {
                // No image is decoded: width and height are read from a PNG header and 8 by 8 is
                // used otherwise, whereas Unity decodes PNG and JPG data into the texture.
                var b = bytes;
                var png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
                return new Texture2D(png ? b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19] : 8, png ? b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23] : 8) { name = url };
            }
        }
    }

    public static class Social
    {
        /// <summary>
        /// With no Active platform set, each forwarding call throws NullReferenceException, whereas
        /// Unity falls back to a default platform.
        /// </summary>
        public static SocialPlatforms.ISocialPlatform Active { get; set; }
        public static SocialPlatforms.ILocalUser localUser => Active.localUser;
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public bool allowSceneActivation = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        string userName { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

        public static Action<string> Builder;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string name) => loads.Add(new AsyncOperation { scene = name, progress = 0.9f });
        public static AsyncOperation LoadSceneAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            loads.Add(op);
            return op;
        }

        internal static void Reset() { loads.Clear(); active = default; }

        internal static void Tick()
        {
            foreach (var op in loads.ToList())
            {
                if (op.progress < 0.9f) { op.progress = 0.9f; continue; }
                if (!op.allowSceneActivation) continue;
                loads.Remove(op);
                Engine.Unload();
                active = new Scene { name = op.scene };
                Debug.Log("Scene loaded: " + op.scene);
                Engine.Build(() => Builder(op.scene));
                op.progress = 1;
                op.isDone = true;
                return;
            }
        }
    }
}
