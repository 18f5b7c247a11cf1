using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine with PlayerPrefs in memory and a fixed seed; a handler that
/// threw during the test fails it.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string prefsFile = Path.GetTempFileName();

	protected GameTest()
	{
		Host.Reset(prefsFile);
		Host.Seed(1);
	}

	/// <summary>A later run of the game: a fresh engine with the same PlayerPrefs file.</summary>
	protected void Restart()
	{
		Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
		Host.Reset(prefsFile);
	}

	public virtual void Dispose()
	{
		File.Delete(prefsFile);
		Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
	}

	protected static string ScreenText() { return Host.ScreenText(); }

	protected static bool Heard(string clip) { return Host.Heard.Exists(h => h.clip == clip); }

	/// <summary>Builds objects as a scene would hold them, then runs the first frame.</summary>
	protected static void Scene(Action build)
	{
		Host.Build(build);
		Host.Frame();
	}

	/// <summary>The example's player on a floor, with an Achievements object as the menu leaves behind.</summary>
	protected static GameObject PlayerScene(Vector3 position)
	{
		GameObject player = null;
		Scene(() =>
		{
			Scenes.Box<BoxCollider>("Floor", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200), false);
			Scenes.Make("Achievements", "Achievements", Vector3.zero).AddComponent<Achievements>();
			player = Scenes.Player(position);
		});
		return player;
	}

	/// <summary>A filled component on a box of its own, built into the running scene.</summary>
	protected static T Put<T>(string name, Vector3 position, Vector3 size, bool trigger = true) where T : Component
	{
		T component = null;
		Host.Build(() => component = Fill(Scenes.Box<T>(name, position, size, trigger)));
		return component;
	}

	/// <summary>A prefab with a box collider and a filled component.</summary>
	protected static T Prefab<T>(string name) where T : Component
	{
		GameObject prefab = Host.Prefab(name);
		prefab.AddComponent<BoxCollider>();
		return Fill(prefab.AddComponent<T>());
	}

	/// <summary>Moves the player there and runs a frame, so triggers see it.</summary>
	protected static void Go(GameObject player, Vector3 position)
	{
		player.transform.position = position;
		Host.Frame();
	}

	/// <summary>Gives a component what its scene would: each unset public asset or part gets a blank
	/// placeholder (11 textures for the bars' arrays), an unset layer mask every layer.</summary>
	protected static T Fill<T>(T component) where T : Component
	{
		foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object value = f.GetValue(component);
			Type t = f.FieldType;
			if (t == typeof(LayerMask) && ((LayerMask)value).value == 0) f.SetValue(component, (LayerMask)(-1));
			if (value != null) continue;
			if (t == typeof(Texture[])) f.SetValue(component, Array.ConvertAll(new int[11], i => (Texture)Host.Texture(f.Name)));
			else if (t == typeof(Texture2D[])) f.SetValue(component, Array.ConvertAll(new int[3], i => Host.Texture(f.Name)));
			else if (t == typeof(AudioClip[])) f.SetValue(component, new AudioClip[] { Host.Clip(f.Name, 2) });
			else if (t == typeof(AudioClip)) f.SetValue(component, Host.Clip(f.Name, 2));
			else if (t == typeof(Texture2D) || t == typeof(Texture)) f.SetValue(component, Host.Texture(f.Name));
			else if (t == typeof(Material)) f.SetValue(component, Host.Material(f.Name));
			else if (t == typeof(Font)) f.SetValue(component, new Font());
			else if (t == typeof(MovieTexture)) f.SetValue(component, Host.Movie(f.Name, Host.Clip(f.Name, 5)));
			else if (t == typeof(AudioSource)) f.SetValue(component, component.GetComponent<AudioSource>() ?? component.gameObject.AddComponent<AudioSource>());
			else if (t == typeof(Transform)) f.SetValue(component, Scenes.Make(f.Name, "Untagged", component.transform.position, component.transform).transform);
			else if (t == typeof(TextMesh)) f.SetValue(component, Scenes.Make(f.Name, "Untagged", component.transform.position, component.transform).AddComponent<TextMesh>());
			else if (t == typeof(GameObject))
			{
				GameObject prefab = Host.Prefab(f.Name);
				prefab.AddComponent<Animation>();
				f.SetValue(component, prefab);
			}
			else if (t == typeof(Rigidbody)) f.SetValue(component, Host.Prefab(f.Name).AddComponent<Rigidbody>());
			else if (t.IsArray) f.SetValue(component, Array.CreateInstance(t.GetElementType(), 0));
		}
		return component;
	}
}
