// Stand-in for Unity's engine: Time, Input, PlayerPrefs, Debug, Application, Resources and
// SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// The player sets it to 0.02 times timeScale each frame, so every frame lasts the same,
        /// unlike Unity, where it follows real frame time.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float time { get { return (float)UnityPlayer.now; } }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only these keys exist here, numbered from 0, unlike Unity's KeyCode, where Space is 32
        /// and A is 97.
        /// </summary>
        None, Escape, Space, Return,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        /// <summary>True during the frame the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) { return UnityPlayer.keysDown.Contains(key); }
        /// <summary>True during the frame the key went up.</summary>
        public static bool GetKeyUp(KeyCode key) { return UnityPlayer.keysUp.Contains(key); }
    }

    /// <summary>Kept in a file outside the project (PLAYERPREFS_FILE names another), so a second run
    /// goes on where the first stopped.</summary>
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        static string FilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "FightingGame", "prefs");
            }
        }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string[] f in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                values[f[0]] = f[1] == "int" ? int.Parse(f[2], CultureInfo.InvariantCulture) : (object)float.Parse(f[2], CultureInfo.InvariantCulture);
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t"
                + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
    }

    public static class Debug
    {
        public static void Log(object message) { UnityPlayer.Print("log: " + message); }
        public static void LogError(object message) { UnityPlayer.Print("error: " + message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>Read from this machine's network interfaces: any one up, loopback aside.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                bool up = !UnityPlayer.Offline && NetworkInterface.GetAllNetworkInterfaces().Any(n =>
                    n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
                return up ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }

        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static void Quit() { UnityPlayer.quitting = true; }
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            return UnityPlayer.resources.TryGetValue(path, out Object o) && systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        /// <summary>The scene's top objects, active or not; those kept by DontDestroyOnLoad are not in it.</summary>
        public GameObject[] GetRootGameObjects()
        {
            return UnityPlayer.objects.Where(g => g.transform.parent == null && !g.persistent).ToArray();
        }
    }

    public static class SceneManager
    {
        /// <summary>The switch happens at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { UnityPlayer.pendingScene = sceneName; }
        public static Scene GetActiveScene() { return new Scene { name = UnityPlayer.activeScene }; }
    }
}
