// Stand-in for the Unity engine's assets and media components (UnityEngine 4.x): textures, fonts,
// materials, renderers, lights, cameras, text meshes, terrain, animation and audio. Nothing is shown
// or heard: plays are recorded for the Host to read. Missing art is a blank placeholder.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width = 64, height = 64;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object { }

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class MovieTexture : Texture
	{
		public AudioClip audioClip { get; internal set; }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Host.heard.Add(new Heard { source = "movie", clip = name, volume = 1 }); }
		public void Stop() { isPlaying = false; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			properties = new Dictionary<string, object>(source.properties);
		}
		internal Material(string name) { this.name = name; }

		public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
		public void SetColor(string propertyName, Color value) { properties[propertyName] = value; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { properties[propertyName] = offset; }
		public float GetFloat(string propertyName) { return (float)properties[propertyName]; }
		public Color GetColor(string propertyName) { return (Color)properties[propertyName]; }
		public Vector2 GetTextureOffset(string propertyName) { return (Vector2)properties[propertyName]; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[System.NonSerialized] bool instanced;

		/// <summary>The renderer's own copy of its material, made on first use as in the engine.</summary>
		public Material material
		{
			get
			{
				if (!instanced && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); instanced = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; instanced = true; }
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>A plain perspective projection: pixels from the bottom left, z the depth in front.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float scale = Screen.height / 2f / (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float z = local.z == 0 ? 1e-5f : local.z;
			return new Vector3(Screen.width / 2f + local.x / z * scale, Screen.height / 2f + local.y / z * scale, local.z);
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Terrain : Component
	{
		public float basemapDistance = 1000;
		public static Terrain activeTerrain
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.activeInHierarchy && go.GetComponent<Terrain>() != null) return go.GetComponent<Terrain>();
				return null;
			}
		}
	}

	public enum PlayMode { StopAll }

	public class AnimationState
	{
		public string name;
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		[System.NonSerialized] Dictionary<string, AnimationState> states;
		/// <summary>The clips played, in order, for the Host to read.</summary>
		[System.NonSerialized] public List<string> played = new List<string>();

		public AnimationState this[string name]
		{
			get
			{
				if (states == null) states = new Dictionary<string, AnimationState>();
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}

		/// <summary>
		/// Always returns true and only records the name; Unity returns false when no clip by that
		/// name exists.
		/// </summary>
		public bool Play(string animation) { played.Add(animation); return true; }
		public bool Play(string animation, PlayMode mode) { return Play(animation); }
		/// <summary>
		/// Recorded at once as a play; Unity blends into the clip over a fade time.
		/// </summary>
		public void CrossFade(string animation) { played.Add(animation); }
		/// <summary>
		/// Does nothing here; Unity rewinds the named clip to its start.
		/// </summary>
		public void Rewind(string name) { }
	}

	/// <summary>One recorded sound: the source's object name, the clip's name and the volume.</summary>
	public class Heard
	{
		public string source, clip;
		public float volume;
		public override string ToString() { return source + ": " + clip; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		[System.NonSerialized] double playEnd = -1;

		public bool isPlaying { get { return clip != null && Time.unscaledNow < playEnd; } }

		public void Play()
		{
			if (clip == null) return;
			playEnd = Time.unscaledNow + clip.length / (pitch == 0 ? 1 : System.Math.Abs(pitch));
			Host.heard.Add(new Heard { source = gameObject.name, clip = clip.name, volume = volume });
		}

		public void Stop() { playEnd = -1; }

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null) Host.heard.Add(new Heard { source = gameObject.name, clip = clip.name, volume = volume * volumeScale });
		}
	}

	public static class Gizmos
	{
		public static Color color;
		/// <summary>
		/// Draws nothing here; Unity draws the sphere in the editor's scene view.
		/// </summary>
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
