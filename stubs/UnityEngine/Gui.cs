// Stand-in for the Unity engine's immediate-mode GUI (UnityEngine 4.x): GUI, GUILayout, GUISkin,
// GUIStyle and Event. Nothing is drawn: each frame's calls are recorded in order as the screen the
// Host reads, and the Host's clicks, typed text, slider values and keys come back from the controls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, MiddleLeft, MiddleCenter, MiddleRight }

	public enum ScaleMode { StretchToFill }

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState(),
			onNormal = new GUIStyleState(), onHover = new GUIStyleState(), onActive = new GUIStyleState(), onFocused = new GUIStyleState();
		public TextAnchor alignment;
		public int fontSize;
	}

	public class GUISkin
	{
		public Font font;
		public GUIStyle box = new GUIStyle(), button = new GUIStyle(), toggle = new GUIStyle(), label = new GUIStyle(), textField = new GUIStyle(),
			textArea = new GUIStyle(), horizontalSlider = new GUIStyle(), horizontalSliderThumb = new GUIStyle();
	}

	/// <summary>One recorded GUI call: its kind (Box, Label, DrawTexture, Button, Toggle, Slider, TextField),
	/// its text or texture name, where it is and the alpha it was drawn with.</summary>
	public class Drawn
	{
		public string kind, text;
		public Rect rect;
		public float alpha;
		public override string ToString() { return kind + " " + text; }
	}

	public class Event
	{
		internal KeyCode keyCode;
		internal bool isKey;

		public static Event current = new Event();

		/// <summary>
		/// Only a bare key name is parsed, case-insensitively, as a KeyCode. Unity also reads
		/// modifier prefixes such as ^ or #, but here they make Enum.Parse throw.
		/// </summary>
		public static Event KeyboardEvent(string key)
		{
			return new Event { isKey = true, keyCode = (KeyCode)Enum.Parse(typeof(KeyCode), key, true) };
		}

		public override bool Equals(object o)
		{
			Event e = o as Event;
			return e != null && e.isKey == isKey && e.keyCode == keyCode;
		}

		public override int GetHashCode() { return (int)keyCode; }
	}

	public static class GUI
	{
		public static int depth;
		public static Color color = Color.white;
		static GUISkin skinValue;
		/// <summary>
		/// This is read-only here and gives a blank skin after each Reset, while Unity lets
		/// GUI.skin be assigned.
		/// </summary>
		public static GUISkin skin { get { return skinValue ?? (skinValue = new GUISkin()); } }

		internal static List<Drawn> drawn = new List<Drawn>();
		internal static readonly List<string> clicks = new List<string>(), pendingClicks = new List<string>();
		internal static readonly Dictionary<int, float> slides = new Dictionary<int, float>(), pendingSlides = new Dictionary<int, float>();
		internal static string typed, pendingTyped;
		internal static Event pendingEvent;
		internal static int sliderIndex;
		internal static Rect area;

		internal static void BeginFrame()
		{
			drawn = new List<Drawn>();
			clicks.Clear(); clicks.AddRange(pendingClicks); pendingClicks.Clear();
			slides.Clear(); foreach (KeyValuePair<int, float> p in pendingSlides) slides[p.Key] = p.Value; pendingSlides.Clear();
			typed = pendingTyped; pendingTyped = null;
			Event.current = pendingEvent ?? new Event();
			pendingEvent = null;
			sliderIndex = 0;
		}

		internal static void Reset()
		{
			drawn.Clear(); pendingClicks.Clear(); pendingSlides.Clear();
			pendingTyped = null; pendingEvent = null; skinValue = null; color = Color.white; depth = 0;
		}

		internal static void Record(string kind, string text, Rect rect)
		{
			drawn.Add(new Drawn { kind = kind, text = text, rect = rect, alpha = color.a });
		}

		internal static bool Clicked(string text)
		{
			return clicks.Remove(text);
		}

		public static void Box(Rect position, string text) { Record("Box", text, position); }
		public static void Label(Rect position, string text) { Record("Label", text, position); }
		public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", image == null ? "" : image.name, position); }
		/// <summary>
		/// The scale mode is ignored and only the texture name and rect are recorded, while Unity
		/// fits the image by the mode.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
		/// <summary>
		/// Both of these do nothing in this stub, so controls have no names or keyboard focus,
		/// unlike in Unity.
		/// </summary>
		public static void SetNextControlName(string name) { }
		public static void FocusControl(string name) { }
	}

	public static class GUILayout
	{
		/// <summary>
		/// No layout is done: every GUILayout control records the whole area rect as its position,
		/// where Unity places each control in turn inside the area.
		/// </summary>
		public static void BeginArea(Rect screenRect) { GUI.area = screenRect; }
		public static void EndArea() { }
		public static void FlexibleSpace() { }
		public static void Label(string text) { GUI.Record("Label", text, GUI.area); }

		public static bool Button(string text)
		{
			GUI.Record("Button", text, GUI.area);
			return GUI.Clicked(text);
		}

		public static bool Toggle(bool value, string text)
		{
			GUI.Record("Toggle", text + (value ? " [x]" : " [ ]"), GUI.area);
			return GUI.Clicked(text) ? !value : value;
		}

		public static float HorizontalSlider(float value, float leftValue, float rightValue)
		{
			float set;
			if (GUI.slides.TryGetValue(GUI.sliderIndex++, out set)) value = Mathf.Clamp(set, leftValue, rightValue);
			GUI.Record("Slider", value.ToString("0.##"), GUI.area);
			return value;
		}

		public static string TextField(string text) { return TextField(text, int.MaxValue); }

		public static string TextField(string text, int maxLength)
		{
			if (GUI.typed != null)
			{
				text += GUI.typed;
				GUI.typed = null;
			}
			if (text.Length > maxLength) text = text.Substring(0, maxLength);
			GUI.Record("TextField", text, GUI.area);
			return text;
		}
	}
}
