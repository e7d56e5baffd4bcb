// Stand-in for the Unity engine (not Unity's code): time, input, screen, application, player prefs, resources and the device bridges.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// smoothDeltaTime is just the frame time in this stub, unlike Unity, which smooths it over
		/// recent frames.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameTime; } }
		public static float smoothDeltaTime { get { return Engine.FrameTime; } }
	}

	public enum KeyCode { None, Escape, LeftArrow, RightArrow, UpArrow, DownArrow }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }
	public struct Touch { public Vector2 position; }

	// What the device reports; the host sets it.
	public static class Input
	{
		internal static bool held, down, up;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static DeviceOrientation deviceOrientation { get; set; }
		/// <summary>
		/// Only mouse button 0 can ever be down in this stub; Unity reports the other buttons too.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	}

	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }
	public static class Screen
	{
		public static int width = 960, height = 640;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown;
		public static int sleepTimeout;
	}

	public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum iPhoneNetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaWiFiNetwork }
	public static class iPhoneSettings
	{
		public static iPhoneNetworkReachability internetReachability
		{
			get { return Application.internetReachability == NetworkReachability.NotReachable ? iPhoneNetworkReachability.NotReachable : iPhoneNetworkReachability.ReachableViaWiFiNetwork; }
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// Always Android in this stub; Unity reports the platform that is actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		// Not reachable unless the host or a test sets it.
		public static NetworkReachability internetReachability { get; set; }
		public static bool quit;
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static void Quit() { quit = true; Debug.Log("Application.Quit"); }
		public static void CaptureScreenshot(string file) { Debug.Log("CaptureScreenshot " + file); }
	}

	// Kept in a file so the next run finds them.
	public static class PlayerPrefs
	{
		static string filePath = "playerprefs.txt";
		static Dictionary<string, object> values;
		// Set again (as a new start does), the file is read anew.
		public static string FilePath { get { return filePath; } set { filePath = value; values = null; } }
		public static IDictionary<string, object> All { get { Load(); return values; } }
		static void Load()
		{
			if (values != null) return;
			values = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string v = System.Text.RegularExpressions.Regex.Replace(p[2], @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value);
				values[p[1]] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
			}
		}
		/// <summary>
		/// Each set rewrites the whole file at once in this stub, whereas Unity keeps changes in
		/// memory until they are saved.
		/// </summary>
		static void Set(string key, object value) { Load(); values[key] = value; Write(); }
		static void Write()
		{
			File.WriteAllLines(FilePath, values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t" +
				Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t")));
		}
		static T Get<T>(string key, T fallback) { Load(); return values.TryGetValue(key, out object v) && v is T ? (T)v : fallback; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int fallback) { return Get(key, fallback); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float fallback) { return Get(key, fallback); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string fallback) { return Get(key, fallback); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { Load(); return values.ContainsKey(key); }
		public static void DeleteKey(string key) { Load(); values.Remove(key); Write(); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> placeholders = new Dictionary<string, GameObject>();
		// A prefab the host registered for the path, else a blank placeholder named after the path's last part.
		public static Object Load(string path)
		{
			GameObject go;
			if (Engine.prefabs.TryGetValue(path, out go)) return go;
			if (!placeholders.TryGetValue(path, out go) || !go)
				placeholders[path] = go = Engine.MakePrefab(new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
			return go;
		}
	}

	public static class Debug
	{
		public static readonly List<string> errors = new List<string>();
		public static bool quiet;
		public static void Log(object message) { if (!quiet) Console.Error.WriteLine(message); }
		public static void LogError(object message) { errors.Add(Convert.ToString(message)); Console.Error.WriteLine("Error: " + message); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Fetches its URL; on failure error is set.
	public class WWW : YieldInstruction
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string text = "", error;
		public readonly string url;
		/// <summary>
		/// The fetch runs to the end inside the constructor, unlike Unity's WWW, which loads in the
		/// background while a coroutine yields on it.
		/// </summary>
		public WWW(string url)
		{
			this.url = url;
			try { text = client.GetStringAsync(url).GetAwaiter().GetResult(); }
			catch (Exception e) { error = e.Message; }
		}
	}

	public enum iPhoneMovieControlMode { Full, Minimal, CancelOnTouch, Hidden }
	public static class iPhoneUtils
	{
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode mode) { Debug.Log("PlayMovie " + path); }
	}

	// The Android bridge: plain, a log line at most.
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		/// <summary>
		/// Nothing reaches Java in this stub, unlike Unity's bridge.
		/// </summary>
		public void Call(string method, params object[] args) { Debug.Log("Android " + className + "." + method); }
		public T GetStatic<T>(string field) { Debug.Log("Android " + className + "." + field); return default(T); }
		public void CallStatic(string method, params object[] args) { Call(method, args); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}
