// Stand-in for UnityEngine's Application, PlayerPrefs, Debug and Resources (engine, not rebuilt).
// The data folder (persistentDataPath and dataPath) is chosen by the host (SetDataFolder); PlayerPrefs
// lives in a text file there and is written on every change; Debug prints to the console; Resources
// hands out what the host registered by path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Application
    {
        static string folder;

        public static void SetDataFolder(string path)
        {
            folder = Path.GetFullPath(path);
            Directory.CreateDirectory(folder);
            PlayerPrefs.Unload();
        }
        static string Folder
        {
            get
            {
                if (folder == null) SetDataFolder(Path.Combine(Environment.CurrentDirectory, "GameData"));
                return folder;
            }
        }

        public static string persistentDataPath => Folder;
        /// <summary>
        /// Unity gives two different folders here: dataPath is the game's own data folder and
        /// persistentDataPath is a writable per-user folder. In this stub both return the one
        /// folder chosen by SetDataFolder, or GameData under the current directory if none was set.
        /// </summary>
        public static string dataPath => Folder;
        public static bool isPlaying => true;
        public static bool isFocused { get; private set; } = true;
        // Stand-in: the game window gains or loses focus; every running script gets OnApplicationFocus(focus).
        public static void StandInSetFocus(bool focus)
        {
            isFocused = focus;
            foreach (MonoBehaviour mb in Life.Behaviours.ToArray())
            {
                var m = Messages.Find(mb.GetType(), "OnApplicationFocus", 1);
                if (m != null && mb.m_InLoop && !mb.m_Destroyed) Messages.Call(mb, m, focus);
            }
        }
        public static bool isEditor => false;
        /// <summary>
        /// Unity closes the player on Quit. This stub only sets EngineLoop.QuitRequested, and the
        /// overload below ignores exitCode, which Unity hands to the process as it exits.
        /// </summary>
        public static void Quit() => EngineLoop.QuitRequested = true;
        public static void Quit(int exitCode) => EngineLoop.QuitRequested = true;
        /// <summary>
        /// Unity opens the URL with the system's handler, such as a browser; this stub only prints
        /// it to the console.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
    }

    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, object> prefs;

        internal static void Unload() { prefs = null; }

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                string file = Path.Combine(Application.persistentDataPath, FileName);
                if (!File.Exists(file)) return prefs;
                foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Unescape(p[1]), val = Unescape(p[2]);
                    switch (p[0])
                    {
                        case "i": if (int.TryParse(val, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) prefs[key] = i; break;
                        case "f": if (float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) prefs[key] = f; break;
                        case "s": prefs[key] = val; break;
                    }
                }
                return prefs;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Prefs)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string val = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture)
                    : kv.Value is int i ? i.ToString(CultureInfo.InvariantCulture) : (string)kv.Value;
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(val)).Append('\n');
            }
            File.WriteAllText(Path.Combine(Application.persistentDataPath, FileName), sb.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// Unity keeps changes in memory until PlayerPrefs.Save or quit. This stub instead rewrites
        /// the whole file, in its own tab-separated text format, on every Set, DeleteKey that
        /// removes a key, and DeleteAll.
        /// </summary>
        static void Set(string key, object value) { Prefs[key ?? ""] = value; Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => key != null && Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => key != null && Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => key != null && Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => key != null && Prefs.ContainsKey(key);
        public static void DeleteKey(string key) { if (key != null && Prefs.Remove(key)) Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
    }

    public static class Debug
    {
        /// <summary>
        /// Unity reports true only in the editor and in development builds; this stub always
        /// reports true.
        /// </summary>
        public static bool isDebugBuild => true;
        static string Text(object message) => message == null ? "Null" : message.ToString();

        public static void Log(object message) => Console.WriteLine(Text(message));
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + Text(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => Console.WriteLine("Error: " + Text(message));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception exception)
        {
            var sb = new StringBuilder(exception.GetType().Name + ": " + exception.Message);
            foreach (string line in (exception.StackTrace ?? "").Split('\n'))
            {
                string l = line.TrimEnd('\r');
                // Unity logs the whole stack trace. This stub leaves out empty lines and any frame
                // from reflection, InvokeStub_ or Messages.Call.
                if (l.Length == 0 || l.Contains("System.Reflection.") || l.Contains("InvokeStub_") || l.Contains("UnityEngine.Messages.Call")) continue;
                sb.Append(Environment.NewLine).Append(l);
            }
            Console.WriteLine(sb.ToString());
        }
        public static void LogException(Exception exception, Object context) => LogException(exception);
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) LogError("Assertion failed: " + Text(message)); }
        /// <summary>
        /// In Unity, DrawLine and DrawRay draw in the Scene view and Break pauses the editor; in
        /// this stub they all do nothing.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { }
        public static void Break() { }
    }

    public static class Resources
    {
        static readonly List<(string path, Object asset)> assets = new List<(string, Object)>();

        static string Norm(string p) => (p ?? "").Replace('\\', '/').Trim('/');

        public static void Register(string path, Object asset) { if (!Object.IsNull(asset)) assets.Add((Norm(path), asset)); }
        internal static void Clear() => assets.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        /// <summary>
        /// Unity loads from the project's Resources folders. This stub only finds assets given to
        /// Register, which Unity lacks. It returns the first one whose path, after backslashes
        /// become slashes and outer slashes are trimmed, matches ignoring case and whose type fits,
        /// else null.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string p = Norm(path);
            foreach (var (ap, a) in assets)
                if (string.Equals(ap, p, StringComparison.OrdinalIgnoreCase) && systemTypeInstance.IsInstanceOfType(a) && !Object.IsNull(a)) return a;
            return null;
        }

        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var l = new List<T>();
            foreach (Object o in LoadAll(path, typeof(T))) l.Add((T)o);
            return l.ToArray();
        }
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string p = Norm(path);
            var l = new List<Object>();
            foreach (var (ap, a) in assets)
            {
                bool under = p.Length == 0 || string.Equals(ap, p, StringComparison.OrdinalIgnoreCase)
                    || ap.StartsWith(p + "/", StringComparison.OrdinalIgnoreCase);
                if (under && systemTypeInstance.IsInstanceOfType(a) && !Object.IsNull(a)) l.Add(a);
            }
            return l.ToArray();
        }

        /// <summary>
        /// Unity unloads assets that are no longer referenced; this stub frees nothing and returns
        /// an operation that is already finished.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => AsyncOperation.Finished();
    }
}
