// Stand-in for the Unity engine's devices and application (UnityEngine 4.x): Input (fed by the Host),
// Screen, QualitySettings, AudioListener, Application with scene loading, and PlayerPrefs kept in a
// plain text file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Only three key codes exist here, unlike Unity's full KeyCode enum; Enum.Parse of any other
	/// key name throws.
	/// </summary>
	public enum KeyCode { None, Return, BackQuote }

	public static class Input
	{
		internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(),
			pendingDown = new HashSet<string>(), tapped = new HashSet<string>(), pendingTap = new HashSet<string>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), pendingKeys = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		internal static void BeginFrame()
		{
			foreach (string b in tapped) held.Remove(b);
			tapped.Clear();
			down.Clear();
			foreach (string b in pendingDown) { down.Add(b); held.Add(b); }
			tapped.UnionWith(pendingTap);
			pendingDown.Clear();
			pendingTap.Clear();
			keysDown.Clear();
			keysDown.UnionWith(pendingKeys);
			pendingKeys.Clear();
		}

		internal static void Reset()
		{
			held.Clear(); down.Clear(); pendingDown.Clear(); tapped.Clear(); pendingTap.Clear();
			keysDown.Clear(); pendingKeys.Clear(); axes.Clear();
		}

		public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.Error.WriteLine(message); }
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
		public static bool fullScreen = true, showCursor = true, lockCursor;
		public static Resolution[] resolutions = { new Resolution { width = 800, height = 600 }, new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 } };
		/// <summary>
		/// Always the last listed entry, 1920 by 1080, even after SetResolution; Unity reports the
		/// display's actual current mode.
		/// </summary>
		public static Resolution currentResolution { get { return resolutions[resolutions.Length - 1]; } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
		static int level = 1;
		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int level;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate = -1;
		internal static bool quit;
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

		/// <summary>Loads at the end of the current frame, as the engine does.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }

		/// <summary>The progress climbs by a quarter each frame; at 1 the scene loads.</summary>
		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation op = new AsyncOperation { level = index };
			loads.Add(op);
			return op;
		}

		internal static void StepLoads()
		{
			foreach (AsyncOperation op in loads.ToArray())
			{
				op.progress = Mathf.Min(1, op.progress + 0.25f);
				if (op.progress >= 1)
				{
					loads.Remove(op);
					Engine.pendingLevel = op.level;
					op.isDone = true;
				}
			}
		}

		public static void Quit()
		{
			if (quit) return;
			quit = true;
			foreach (GameObject go in Engine.objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Engine.Call(c, "OnApplicationQuit");
		}

		internal static void Reset()
		{
			loads.Clear();
			loadedLevel = 0;
			quit = false;
		}
	}

	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, string> values = new SortedDictionary<string, string>();
		static string path;

		/// <summary>Host call: the file the values are kept in; its values are read at once.</summary>
		internal static void UseFile(string file)
		{
			path = file;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

		static void Set(string key, string value)
		{
			values[key] = value;
			// Every set rewrites the whole file at once, unlike Unity, which writes PlayerPrefs to
			// disk on Save or at quit.
			Save();
		}

		public static void Save()
		{
			if (path == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in values) lines.Add(Escape(p.Key) + "\t" + Escape(p.Value));
			File.WriteAllLines(path, lines);
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

		public static int GetInt(string key)
		{
			string s; int v;
			return values.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
		}
		public static float GetFloat(string key)
		{
			string s; float v;
			return values.TryGetValue(key, out s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0;
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}
	}
}
