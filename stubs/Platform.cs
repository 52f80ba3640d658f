// Stand-in for Unity, written from what src/ calls: the screen, displays, the system, stored
// preferences, resources and the log. The desktop is 1920x1080 unless the host sets another.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Screen
	{
		public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };
		public static int width = 1920, height = 1080;
		public static bool fullScreen = true;
		public static int sleepTimeout = SleepTimeout.SystemSetting;

		/// <summary>
		/// The sizes change at once here, while Unity applies a resolution switch when the current
		/// frame ends.
		/// </summary>
		public static void SetResolution(int iWidth, int iHeight, bool iFullscreen)
		{
			width = iWidth;
			height = iHeight;
			fullScreen = iFullscreen;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public class Display
	{
		public static Display[] displays = { new Display() };
		public int systemWidth = 1920, systemHeight = 1080;
		public int renderingWidth, renderingHeight;

		/// <summary>
		/// x and y are ignored here, while Unity also places the window at that position.
		/// </summary>
		public void SetParams(int width, int height, int x, int y)
		{
			renderingWidth = width;
			renderingHeight = height;
		}
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public enum SystemLanguage { English, Russian }

	public static class Application
	{
		public static bool isEditor = false;
		public static bool isPlaying = true;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
	}

	public static class SystemInfo
	{
		public static int graphicsShaderLevel = 50;
	}

	// kept in memory for the run
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue) { return prefs.TryGetValue(key, out object _v) ? (int)_v : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { return prefs.TryGetValue(key, out object _v) ? (float)_v : defaultValue; }
		public static string GetString(string key, string defaultValue) { return prefs.TryGetValue(key, out object _v) ? (string)_v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	// a TextAsset from Resources/<path>.bytes beside the program
	public static class Resources
	{
		public static Object Load(string path)
		{
			string _file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".bytes");
			return File.Exists(_file) ? new TextAsset { bytes = File.ReadAllBytes(_file), name = Path.GetFileName(path) } : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
	}
}
