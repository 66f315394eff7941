// Stand-in for the Unity engine (UnityEngine): Time, Application, Screen, PlayerPrefs, Debug, Gizmos and WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// Always 1920 by 1080 in this stub, unlike Unity, which reports the actual window or
		/// display size.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>
		/// Read from the UNITY_SYSTEM_LANGUAGE variable, matched by name ignoring case, with
		/// English when it is unset or unknown, unlike Unity, which reports the operating system's
		/// language.
		/// </summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage language;
				return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE"), true, out language) ? language : SystemLanguage.English;
			}
		}

		public static bool isEditor
		{
			get
			{
				string value = Environment.GetEnvironmentVariable("UNITY_EDITOR");
				return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
			}
		}

		// The host runs the game only, never the editor's edit mode.
		public static bool isPlaying { get { return true; } }

		public static string dataPath
		{
			get { return Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "data"); }
		}

		// The switch happens at the end of the frame.
		public static void LoadLevel(int index) { EngineHost.pendingLoad = index; }
		public static void LoadLevel(string name) { EngineHost.pendingLoad = Array.IndexOf(EngineHost.SceneNames, name); }

		/// <summary>
		/// Only prints the address, unlike Unity, which opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		/// <summary>
		/// Only sets QuitRequested, sends OnApplicationQuit to active behaviours and saves the
		/// prefs, unlike Unity, which ends the player; a second call does nothing.
		/// </summary>
		public static void Quit()
		{
			if (EngineHost.QuitRequested) return;
			EngineHost.QuitRequested = true;
			foreach (MonoBehaviour b in EngineHost.Behaviours())
				if (b.gameObject.activeInHierarchy) EngineHost.Send(b, "OnApplicationQuit");
			PlayerPrefs.Save();
		}
	}

	// Kept in a text file, one "type<TAB>key<TAB>value" line per key, tabs, newlines and backslashes escaped.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> store;

		static Dictionary<string, object> Store
		{
			get
			{
				if (store == null) Load();
				return store;
			}
		}

		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"); }
		}

		internal static void Load()
		{
			store = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), value = Unescape(parts[2]);
				if (parts[0] == "int") store[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else if (parts[0] == "float") store[key] = float.Parse(value, CultureInfo.InvariantCulture);
				else store[key] = value;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Store)
			{
				string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				string value = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
		}

		public static void SetInt(string key, int value) { Store[key] = value; }
		public static void SetFloat(string key, float value) { Store[key] = value; }
		public static void SetString(string key, string value) { Store[key] = value; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Store.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return Store.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Store.TryGetValue(key, out v) && v is string s ? s : defaultValue; }

		public static bool HasKey(string key) { return Store.ContainsKey(key); }
		public static void DeleteAll() { Store.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		/// <summary>
		/// These draw nothing, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

		// The message, then the script's stack without the engine's reflection frames.
		public static void LogException(Exception exception)
		{
			Console.WriteLine("Exception: " + exception.GetType().FullName + ": " + exception.Message);
			foreach (string line in (exception.StackTrace ?? "").Split('\n'))
				if (line.Trim().Length > 0 && !line.Contains("System.Reflection.") && !line.Contains("InvokeStub_")) Console.WriteLine(line.TrimEnd());
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public class WWW
	{
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}
}
