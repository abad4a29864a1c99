// Stand-in for Unity's Application, PlayerPrefs and Debug: levels load at the end of the frame through the
// frame driver's scene builder, prefs are kept for the process, logs go to standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// takes effect at the end of the frame; the last call wins
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		public static void OpenURL(string url) { Engine.OpenedURLs.Add(url); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	// Unity's Animation component: Play starts the clip, which a test can read
	public class Animation : Behaviour
	{
		public string playing;
		public bool Play(string clip) { playing = clip; return true; }
		public bool Play() { return Play("default"); }
	}

	public enum TextAnchor { UpperLeft, MiddleCenter }

	public class GUIStyleState { public Color textColor; }

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState();
	}

	// nothing is drawn: the labels of this frame are kept for the host and tests
	public static class GUI
	{
		public static readonly List<string> Labels = new List<string>();
		public static void Label(Rect position, string text, GUIStyle style) { Labels.Add(text); }
	}
}
