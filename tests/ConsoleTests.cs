/*
 * Checks the in-game console through simulated keys. Command types a line and submits it with
 * Return a frame later, and BackQuote opens or closes the console. One test loads scene 1 and
 * checks that restart reloads it while the console object survives. The other checks that an
 * unknown command leaves saved prefs alone and delete game data resets them.
 */
using UnityEngine;
using Xunit;

public class ConsoleTests : GameTest
{
	static void Command(string command)
	{
		Host.Type(command);
		Host.Frame();
		Host.SendKey(KeyCode.Return);
		Host.Frame();
	}

	/// <summary>A back-quote press: Input and the GUI both see it in the same frame.</summary>
	static void BackQuote()
	{
		Host.KeyDown(KeyCode.BackQuote);
		Host.SendKey(KeyCode.BackQuote);
		Host.Frames(2);
	}

	[Fact]
	public void BackQuoteOpensRestartReloadsAndBackQuoteCloses()
	{
		Scenes.Register();
		Host.LoadScene(1);
		Host.Frame();
		BackQuote();
		Assert.Contains("man standing v. 1.0", ScreenText());
		GameObject introduction = GameObject.Find("Introduction");
		Command("restart level");
		Host.Frame();
		// The old Introduction is destroyed by the reload and a new one exists, while Console is
		// still found, so it outlives the level load.
		Assert.True(introduction == null);
		Assert.NotNull(GameObject.Find("Introduction"));
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Console"));
		BackQuote();
		Assert.DoesNotContain("man standing", ScreenText());
	}

	[Fact]
	public void DeleteGameDataClearsPrefsAndUnknownCommandDoesNothing()
	{
		Scene(() => Scenes.Make("Console", "Untagged", Vector3.zero).AddComponent<Console>());
		PlayerPrefs.SetInt("current_objective", 2);
		Host.KeyDown(KeyCode.BackQuote);
		Host.Frame();
		Command("delete all data");
		// A near-miss command leaves the saved objective at 2.
		Assert.Equal(2, PlayerPrefs.GetInt("current_objective"));
		Command("delete game data");
		Assert.Equal(0, PlayerPrefs.GetInt("current_objective"));
	}
}
