// Stand-ins for Unity's static services: Time (fixed step, see Engine), Debug (to the console), PlayerPrefs (kept in
// a file), Resources (text assets from the game's Resources folder), Application, Screen, Input (fed by the host)
// and SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class Time {
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float deltaTime => Engine.FrameTime;
	}

	public static class Debug {
		/// <summary>Off by default: the game logs on every frame. The host may turn it on.</summary>
		public static bool Verbose = Environment.GetEnvironmentVariable("GAME_LOG") == "1";
		public static void Log(object message) { if (Verbose) Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	/// <summary>Kept in a file, prefs.json, in the folder that the setting GAME_PREFS_DIR names (else the working folder).</summary>
	public static class PlayerPrefs {
		static string folder = Environment.GetEnvironmentVariable("GAME_PREFS_DIR") ?? ".";
		static Dictionary<string, string> data;

		/// <summary>The folder of the prefs file; setting it reads the file anew.</summary>
		public static string Folder { get => folder; set { folder = value; data = null; } }
		static string FilePath => Path.Combine(folder, "prefs.json");
		static Dictionary<string, string> Data {
			get {
				if (data == null)
					data = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return data;
			}
		}
		public static void SetInt(string key, int value) { Data[key] = value.ToString(); }
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Data.TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : defaultValue;
		public static void SetString(string key, string value) { Data[key] = value; }
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Data.TryGetValue(key, out var v) ? v : defaultValue;
		public static void DeleteKey(string key) { Data.Remove(key); }
		public static void Save() {
			Directory.CreateDirectory(folder);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
		}
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public static class Resources {
		/// <summary>The game's Resources folder, copied beside the program by the build.</summary>
		public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static Object Load(string path) {
			string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			foreach (var f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
				if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
					return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(f) };
			return null;
		}
	}

	public static class Application {
		/// <summary>Every address the game asked the device to open (no browser, store or mail here): printed and kept.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();
		public static bool Quitted;
		public static void OpenURL(string url) { OpenedURLs.Add(url); Console.WriteLine("OpenURL " + url); }
		public static void Quit() { Quitted = true; PlayerPrefs.Save(); }
		public static void LoadLevel(int index) { Console.WriteLine("LoadLevel " + index); }
	}

	public static class Screen {
		public static int width = 640;
		public static int height = 960;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}
	public enum KeyCode { None = 0, Escape = 27, Space = 32 }

	public static class Input {
		internal static readonly List<Touch> touches = new List<Touch>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		internal static bool releasing;
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int i) => touches[i];
		public static bool GetKeyDown(KeyCode k) => keysDown.Contains(k);
		public static bool GetKeyUp(KeyCode k) => keysUp.Contains(k);
		internal static void EndFrame() {
			keysUp.Clear();
			keysUp.UnionWith(keysDown);
			keysDown.Clear();
			if (releasing) { touches.Clear(); releasing = false; }
		}
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier = "local-device";
	}
}
