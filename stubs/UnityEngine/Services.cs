// Stand-in for the Unity engine (UnityEngine): time, random numbers, screen, keys, saved preferences, resources, application and logging.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>Set by Engine.Frame.</summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	/// <summary>A seeded xorshift generator.</summary>
	public static class Random
	{
		static uint state = Mix(Environment.TickCount);

		static uint Mix(int seed)
		{
			ulong z = (ulong)(uint)seed + 0x9E3779B97F4A7C15UL;
			z = (z ^ (z >> 30)) * 0xBF58476D1CE4E5B9UL;
			z = (z ^ (z >> 27)) * 0x94D049BB133111EBUL;
			uint s = (uint)(z ^ (z >> 31));
			return s == 0 ? 0x6D2B79F5u : s;
		}

		public static int seed
		{
			set { state = Mix(value); }
		}

		/// <summary>min inclusive, max exclusive; min when max &lt;= min.</summary>
		public static int Range(int min, int max)
		{
			if (max <= min)
				return min;
			state ^= state << 13;
			state ^= state >> 17;
			state ^= state << 5;
			return (int)(min + (long)(state % (ulong)((long)max - min)));
		}
	}

	/// <summary>Size set by the host (default 1024x768).</summary>
	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
	}

	/// <summary>Keys the host pressed with Engine.PressKey, for one frame.</summary>
	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keysDown.Contains(key);
		}

		public static bool GetKey(KeyCode key)
		{
			return Engine.keysHeld.Contains(key);
		}
	}

	public enum KeyCode
	{
		Return = 13,
		Escape = 27,
		F2 = 283, F4 = 285, F6 = 287, F7, F8, F11 = 292, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
	}

	/// <summary>Kept for the process and, once the host names a file with UseFile, in that file between launches.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		/// <summary>Writes the values to the file, when there is one.</summary>
		public static void Save()
		{
			if (file == null)
				return;
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, JsonSerializer.Serialize(values));
		}

		/// <summary>For the host: the values become those saved in the file (none when it is missing), and Save writes there. Null keeps them in memory only.</summary>
		public static void UseFile(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path))
				return;
			foreach (KeyValuePair<string, JsonElement> v in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
				values[v.Key] = v.Value.ValueKind == JsonValueKind.Number ? v.Value.GetInt32() : (object)v.Value.GetString();
		}
	}

	public static class Resources
	{
		/// <summary>What the host registered under that path with Engine.RegisterResource, or null.</summary>
		public static Object Load(string path)
		{
			Object o;
			return Engine.resources.TryGetValue(path, out o) ? o : null;
		}
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>At the end of the current frame, or at once outside a frame: destroys the scene and calls Engine.SceneLoader.</summary>
		public static void LoadLevel(string name)
		{
			Engine.RequestScene(name);
		}
	}

	/// <summary>One line to Console.Out and to Engine.Log.</summary>
	public static class Debug
	{
		static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}

		public static void Log(object message)
		{
			Engine.WriteLine(Text(message));
		}

		public static void Log(object message, Object context)
		{
			Engine.WriteLine(Text(message));
		}

		public static void LogWarning(object message)
		{
			Engine.WriteLine("Warning: " + Text(message));
		}

		public static void LogError(object message)
		{
			Engine.WriteLine("Error: " + Text(message));
		}

		/// <summary>The exception's type and message, with the place it was thrown.</summary>
		public static void LogException(Exception exception)
		{
			string line = exception.GetType().Name + ": " + exception.Message;
			string trace = exception.StackTrace;
			if (!string.IsNullOrEmpty(trace))
			{
				string first = trace.Split('\n')[0].Trim();
				if (first.StartsWith("at "))
					first = first.Substring(3);
				line += " (at " + first + ")";
			}
			Engine.WriteLine("Error: " + line);
		}
	}
}
