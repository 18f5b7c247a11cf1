// The stand-in's host interface: what the engine's player loop and devices do for a game, done by the
// example and the tests. Build and load scenes, run frames, give input, read the screen and the sounds.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>The length of one frame, in seconds.</summary>
		public static float frameTime = 0.02f;
		internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static readonly List<Heard> heard = new List<Heard>();
		/// <summary>Exceptions thrown by the game's handlers: the engine logs them and goes on.</summary>
		public static readonly List<string> Errors = new List<string>();

		/// <summary>Forgets every object, scene, input, record and setting of an earlier run; PlayerPrefs
		/// are then kept in the given file (or in memory when it is null).</summary>
		public static void Reset(string prefsFile)
		{
			Engine.Reset();
			Input.Reset();
			GUI.Reset();
			Physics.Reset();
			Application.Reset();
			scenes.Clear();
			heard.Clear();
			Errors.Clear();
			AudioListener.volume = 1;
			AudioListener.pause = false;
			UnityEngine.Screen.SetResolution(1920, 1080, true);
			PlayerPrefs.UseFile(prefsFile);
		}

		public static void Seed(int seed) { Random.InitState(seed); }

		internal static void ReportError(string where, Exception e)
		{
			Errors.Add(where + ": " + e);
			System.Console.Error.WriteLine(where + ": " + e.GetType().Name + ": " + e.Message);
		}

		// ---- scenes and assets ----

		/// <summary>Registers the builder of a scene number, as the build settings list a scene.</summary>
		public static void RegisterScene(int index, Action build) { scenes[index] = build; }

		/// <summary>Loads a scene now: the objects not kept go, then its builder runs and Awake follows.</summary>
		public static void LoadScene(int index) { Engine.LoadLevel(index); }

		/// <summary>Builds objects into the current scene; Awake runs once all are built, as at a scene's load.</summary>
		public static void Build(Action build) { Engine.Build(build); }

		/// <summary>A prefab: an object kept out of the scene, for Instantiate to copy.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			Engine.objects.Remove(go);
			go.asset = true;
			return go;
		}

		public static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }
		public static Texture2D Texture(string name) { return new Texture2D(64, 64) { name = name }; }
		public static Material Material(string name) { return new Material(name); }
		public static MovieTexture Movie(string name, AudioClip sound) { return new MovieTexture { name = name, audioClip = sound }; }

		// ---- time ----

		public static void Frame() { Engine.Frame(frameTime); }
		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }
		/// <summary>Runs frames for that many seconds of real (unscaled) time.</summary>
		public static void Seconds(float seconds) { Frames((int)Math.Ceiling(seconds / frameTime - 1e-4)); }

		// ---- input ----

		/// <summary>The button is down on the next frame and up again after it.</summary>
		public static void Press(string button) { Input.pendingDown.Add(button); Input.pendingTap.Add(button); }
		/// <summary>The button goes down on the next frame and stays held until Release.</summary>
		public static void Hold(string button) { Input.pendingDown.Add(button); }
		public static void Release(string button) { Input.held.Remove(button); }
		public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }
		/// <summary>Input.GetKeyDown answers true for the key on the next frame.</summary>
		public static void KeyDown(KeyCode key) { Input.pendingKeys.Add(key); }
		/// <summary>The key is the Event of the next frame's OnGUI.</summary>
		public static void SendKey(KeyCode key) { GUI.pendingEvent = new Event { isKey = true, keyCode = key }; }
		/// <summary>The Button (or Toggle) with this caption answers to a click on the next frame.</summary>
		public static void Click(string caption) { GUI.pendingClicks.Add(caption); }
		/// <summary>The next frame's first TextField gets this text typed into it.</summary>
		public static void Type(string text) { GUI.pendingTyped = text; }
		/// <summary>The index-th HorizontalSlider drawn on the next frame returns this value.</summary>
		public static void Slide(int index, float value) { GUI.pendingSlides[index] = value; }

		// ---- output ----

		/// <summary>What the last frame's OnGUI calls drew, in order.</summary>
		public static List<Drawn> Screen { get { return GUI.drawn; } }
		public static string ScreenText()
		{
			StringBuilder text = new StringBuilder();
			foreach (Drawn d in GUI.drawn) if (!string.IsNullOrEmpty(d.text)) text.Append(d.kind).Append(": ").Append(d.text).Append('\n');
			return text.ToString();
		}
		/// <summary>Every sound played since the last Reset, in order; cleared by the caller at will.</summary>
		public static List<Heard> Heard { get { return heard; } }
		public static bool Quit { get { return Application.quit; } }
	}
}
