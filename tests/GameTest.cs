using System;
using System.IO;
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
		Assert.Empty(Host.Errors);
		Host.Reset(prefsFile);
	}

	public virtual void Dispose()
	{
		File.Delete(prefsFile);
		Assert.Empty(Host.Errors);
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
}
