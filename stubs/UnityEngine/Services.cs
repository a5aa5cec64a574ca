// Stand-in for the Unity engine: time, input, screen, scene loading, saved preferences, logging,
// and the attributes and enums the scripts name. The host sets input and steps time through Engine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1;

		internal static void Advance(float seconds)
		{
			unscaledDeltaTime = seconds;
			unscaledTime += seconds;
			deltaTime = seconds * timeScale;
			time += deltaTime;
		}
	}

	public static class Input
	{
		internal static bool button, buttonBefore;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// Only button 0 can ever report a press or release in this stub, whereas Unity also tracks
		/// buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && Input.button && !buttonBefore; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !Input.button && buttonBefore; }

		internal static void EndFrame()
		{
			keys.Clear();
			buttonBefore = button;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 in this stub, whereas Unity reports the current window or screen
		/// size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static bool showCursor { get; set; } = true;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
	}

	/// <summary>Kept in memory and in a file in the working folder, read on first use and written
	/// by Save, as Unity saves on quit.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, int>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						int split = line.LastIndexOf('=');
						if (split > 0) prefs[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
					}
				return prefs;
			}
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static int GetInt(string key) { return Prefs.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void DeleteAll() { Prefs.Clear(); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Prefs) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public enum KeyCode { A = 97, M = 109, P = 112 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum TextureFormat { RGB24 = 3 }

	public sealed class SerializeField : Attribute { }
	public sealed class HideInInspector : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// The bounds are dropped here, while Unity's RangeAttribute keeps them in its min and max
		/// fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}
