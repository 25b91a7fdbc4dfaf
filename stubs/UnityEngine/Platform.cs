// Stand-in for the Unity engine's platform side: Application, Screen, SystemInfo, Time, Debug, PlayerPrefs
// (kept in a file in the data folder), Resources (the placeholder folder), WWW (file:// and real http://),
// and the Android bridge, whose activity prints each call and does nothing else.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static string persistentDataPath { get { return EngineHost.DataPath; } }
		public static void LoadLevel(string name) { EngineHost.RequestLoad(name); }
		/// <summary>
		/// Only prints the address, where Unity opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.Print("open url: " + url); }
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
		public static float dpi;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = "device-" + Environment.MachineName;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		/// <summary>
		/// Messages are written only when EngineHost.Verbose is set, and then to standard error,
		/// where Unity logs them without such a flag.
		/// </summary>
		public static void Log(object message) { if (EngineHost.Verbose) Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { if (EngineHost.Verbose) Console.Error.WriteLine("warning: " + message); }
		public static void LogError(object message) { if (EngineHost.Verbose) Console.Error.WriteLine("error: " + message); }
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, string> s_Values = new Dictionary<string, string>();
		private static string File { get { return Path.Combine(EngineHost.DataPath, "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			s_Values.Clear();
			if (!System.IO.File.Exists(File)) return;
			foreach (string line in System.IO.File.ReadAllLines(File))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) s_Values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
			}
		}

		public static void Save()
		{
			Directory.CreateDirectory(EngineHost.DataPath);
			System.IO.File.WriteAllLines(File, s_Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
		}

		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
		public static void SetString(string key, string value) { s_Values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { string v; return s_Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { s_Values[key] = value.ToString(); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v; int i;
			return s_Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}
	}

	public static class Resources
	{
		/// <summary>Loads a placeholder asset from the Resources folder by its path without extension.</summary>
		public static Object Load(string path, Type systemTypeInstance = null)
		{
			string dir = Path.Combine(EngineHost.ResourcesPath, Path.GetDirectoryName(path) ?? string.Empty);
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
			if (file == null) return null;
			string ext = Path.GetExtension(file).ToLowerInvariant();
			Object asset;
			if (systemTypeInstance == typeof(TextAsset) || ext == ".bytes" || ext == ".txt") asset = new TextAsset { m_Bytes = System.IO.File.ReadAllBytes(file) };
			else if (ext == ".png") { Texture2D t = new Texture2D(0, 0); t.LoadImage(System.IO.File.ReadAllBytes(file)); asset = t; }
			else asset = new AudioClip();
			asset.name = Path.GetFileName(path);
			return asset;
		}

		/// <summary>
		/// Empty here and returns nothing, whereas Unity unloads unreferenced assets and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_Owner;
		internal Stack<System.Collections.IEnumerator> m_Stack = new Stack<System.Collections.IEnumerator>();
		internal object m_Wait;
		internal bool m_Done;
	}

	/// <summary>A download: file:// is read from disk, http:// is a real request.</summary>
	public class WWW
	{
		private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		private readonly Task<byte[]> m_Task;
		private byte[] m_Bytes = new byte[0];
		private string m_Error;
		private readonly string m_Url;

		public WWW(string url)
		{
			m_Url = url;
			if (url.StartsWith("file://")) m_Task = Task.Run(() => System.IO.File.ReadAllBytes(url.Substring(7)));
			else m_Task = s_Client.GetByteArrayAsync(url);
		}

		public bool isDone
		{
			get
			{
				if (!m_Task.IsCompleted) return false;
				if (m_Error == null && m_Bytes.Length == 0)
				{
					if (m_Task.IsFaulted) m_Error = m_Task.Exception.GetBaseException().Message;
					else m_Bytes = m_Task.Result;
				}
				return true;
			}
		}

		internal void Wait() { try { m_Task.Wait(); } catch (Exception) { } }

		public string url { get { return m_Url; } }
		public string error { get { Wait(); return isDone ? m_Error : null; } }
		public byte[] bytes { get { Wait(); return isDone && m_Error == null ? m_Bytes : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture
		{
			get { Texture2D t = new Texture2D(0, 0); t.LoadImage(bytes); t.name = Path.GetFileName(m_Url); return t; }
		}
	}

	public class AndroidJavaObject
	{
		private readonly string m_ClassName;
		public AndroidJavaObject(string className) { m_ClassName = className; }

		/// <summary>The Android activity's side: each call is printed and nothing else happens.</summary>
		public void Call(string methodName, params object[] args)
		{
			EngineHost.Print("android: " + methodName + "(" + string.Join(", ", args.Select(a => Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture))) + ")");
		}

		/// <summary>
		/// Returns the type's default (null, zero or false), where Unity returns the Java method's
		/// result.
		/// </summary>
		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return default(ReturnType);
		}

		public override string ToString() { return m_ClassName; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		/// <summary>
		/// Returns a new object named after the field, where Unity reads the static Java field.
		/// </summary>
		public FieldType GetStatic<FieldType>(string fieldName) where FieldType : class { return new AndroidJavaObject(fieldName) as FieldType; }
	}
}
