// Stand-in for Unity's static services: Application, Time, Input, Debug, PlayerPrefs, Resources,
// WWW. Settings: GAME_DATA_DIR (the data folder, default ./data), GAME_PLATFORM (a RuntimePlatform
// name, default LinuxPlayer), WWW_HOST_MAP (host=127.0.0.1:port,... sends a named host here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Input holds the frame's key and mouse state, and EndFrame clears the presses and releases
	/// while keeping held. PlayerPrefs reads its file on first use and again when the data folder
	/// changes. WWW blocks on its request the first time any of its results is read.
	/// </summary>
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, tvOS = 31 }

	public enum SystemLanguage { Chinese = 6, English = 10, Unknown = 42, ChineseSimplified = 40, ChineseTraditional = 41 }

	public enum KeyCode { None = 0, Escape = 27 }

	public class Application
	{
		public static RuntimePlatform platform
		{
			get { return Enum.TryParse(Environment.GetEnvironmentVariable("GAME_PLATFORM"), out RuntimePlatform p) ? p : RuntimePlatform.LinuxPlayer; }
		}

		// From the machine's locale: zh_TW and zh_HK are traditional Chinese, other zh simplified.
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LC_ALL");
				if (string.IsNullOrEmpty(lang)) lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				if (lang.StartsWith("zh_TW") || lang.StartsWith("zh_HK")) return SystemLanguage.ChineseTraditional;
				if (lang.StartsWith("zh")) return SystemLanguage.ChineseSimplified;
				if (lang.StartsWith("en") || lang == "" || lang == "C" || lang.StartsWith("C.") || lang == "POSIX") return SystemLanguage.English;
				return SystemLanguage.Unknown;
			}
		}

		public static string dataPath
		{
			get
			{
				string dir = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "data");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// <summary>
		/// This is the same folder as dataPath, unlike Unity, where persistentDataPath is a
		/// separate writable folder.
		/// </summary>
		public static string persistentDataPath { get { return dataPath; } }

		/// <summary>
		/// The stub only prints the address, where Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.output.WriteLine("OpenURL " + url); }
	}

	public class Time
	{
		public static float deltaTime { get { return Engine.FrameTime; } }
	}

	public class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool down, held, up;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// Only button 0 ever reads as pressed here, while Unity also reports the right and middle
		/// buttons, 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		// No joystick or keyboard axes: the on-screen joystick moves the player.
		public static float GetAxis(string axisName) { return 0; }

		internal static void EndFrame()
		{
			keysDown.Clear();
			down = up = false;
		}
	}

	public class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine("log: " + message); }
	}

	// Kept in PlayerPrefs.txt in the data folder, one "key<TAB>i|s<TAB>value" line each, written on
	// every change and read back at the next start.
	public class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static string file;

		static Dictionary<string, object> Prefs()
		{
			string f = Path.Combine(Application.dataPath, "PlayerPrefs.txt");
			if (prefs != null && f == file) return prefs;
			file = f;
			prefs = new Dictionary<string, object>();
			if (File.Exists(f))
				foreach (string line in File.ReadAllLines(f))
				{
					string[] p = line.Split('\t');
					if (p.Length == 3) prefs[Unescape(p[0])] = p[1] == "i" ? int.Parse(p[2]) : (object)Unescape(p[2]);
				}
			return prefs;
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in prefs)
				lines.Add(Escape(p.Key) + "\t" + (p.Value is int ? "i" : "s") + "\t" + Escape(p.Value.ToString()));
			File.WriteAllLines(file, lines);
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

		public static bool HasKey(string key) { return Prefs().ContainsKey(key); }
		public static int GetInt(string key) { return Prefs().TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static string GetString(string key) { return Prefs().TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { Prefs()[key] = value; Save(); }
		public static void SetString(string key, string value) { Prefs()[key] = value ?? ""; Save(); }
		public static void DeleteKey(string key) { if (Prefs().Remove(key)) Save(); }
	}

	// A prefab from a builder the start code registered, a TextAsset from Resources/<path>.txt beside
	// the program, or a blank placeholder Sprite or AudioClip named by its path; else null.
	public sealed class Resources
	{
		static readonly Dictionary<string, Object> art = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)) && Engine.Prefab(path) is GameObject go) return go;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file))
				return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			if (systemTypeInstance != typeof(Sprite) && systemTypeInstance != typeof(AudioClip)) return null;
			string key = systemTypeInstance.Name + ":" + path;
			if (!art.TryGetValue(key, out Object a))
			{
				a = (Object)Activator.CreateInstance(systemTypeInstance, true);
				a.name = path;
				art[key] = a;
			}
			return a;
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	// A real HTTP POST; the yield waits until it is done: the next frame waits for the answer, as if
	// the network were fast.
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<HttpResponseMessage> request;
		string body, failure;

		public WWW(string url, WWWForm form)
		{
			request = client.PostAsync(MapHost(url), new FormUrlEncodedContent(form.fields));
		}

		static string MapHost(string url)
		{
			Uri uri = new Uri(url);
			foreach (string entry in (Environment.GetEnvironmentVariable("WWW_HOST_MAP") ?? "").Split(','))
			{
				string[] p = entry.Split('=');
				if (p.Length == 2 && p[0].Trim() == uri.Host) return "http://" + p[1].Trim() + uri.PathAndQuery;
			}
			return url;
		}

		public override bool keepWaiting
		{
			get
			{
				Finish();
				return false;
			}
		}

		public string error
		{
			get
			{
				Finish();
				return failure;
			}
		}

		public string text
		{
			get
			{
				Finish();
				return body ?? "";
			}
		}

		void Finish()
		{
			if (body != null || failure != null) return;
			try
			{
				HttpResponseMessage r = request.Result;
				if (r.IsSuccessStatusCode) body = r.Content.ReadAsStringAsync().Result;
				else failure = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e)
			{
				failure = (e.InnerException ?? e).Message;
			}
		}

		public void Dispose() { }
	}
}
