/*
 * Tests the pause menu in level 2. Cancel stops time and shows the cursor, and Resume or a second
 * Cancel restores play. Its Settings, Controls and Back buttons store options, list the keys, and
 * save the position before loading the menu.
 */
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
	static GameObject Level()
	{
		Scenes.Register();
		Host.LoadScene(2);
		Host.Frame();
		return GameObject.FindWithTag("Player");
	}

	[Fact]
	public void CancelPausesAndResumeOrCancelGoesOn()
	{
		Level();
		// Pausing takes effect in the next frame, and the buttons are drawn the frame after that.
		Host.Press("Cancel");
		Host.Frame();
		Assert.Equal(0, Time.timeScale);
		Assert.True(Screen.showCursor);
		Host.Frame();
		Assert.Contains("Button: Resume\nButton: Settings\nButton: Controls\nButton: Back", ScreenText());
		Host.Click("Resume");
		Host.Frames(2);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Screen.showCursor);
		Assert.DoesNotContain("Resume", ScreenText());
		// A second Cancel in the following frame also resumes play and locks the cursor again.
		Host.Press("Cancel");
		Host.Frame();
		Host.Press("Cancel");
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.True(Screen.lockCursor);
	}

	[Fact]
	public void SettingsApplyStoresSoundAndSensitivityAndControlsShowsTheKeys()
	{
		GameObject player = Level();
		Host.Press("Cancel");
		Host.Frame();
		Host.Click("Settings");
		Host.Frame();
		// Slider 0 is the volume and slider 1 the mouse sensitivity. Apply stores both and passes
		// the sensitivity to the player's look script.
		Host.Slide(0, 0.25f);
		Host.Slide(1, 7);
		Host.Click("Apply");
		Host.Frame();
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("sound_volume"));
		Assert.Equal(7, PlayerPrefs.GetFloat("mouse_sensitivity"));
		Assert.Equal(7, player.GetComponent<PlayerMouseLook>().Sensitivity);
		Host.Click("Controls");
		Host.Frames(2);
		Assert.Contains("Tab - send message", ScreenText());
	}

	[Fact]
	public void BackSavesAndLoadsTheMenuAndQuitSaves()
	{
		GameObject player = Level();
		player.transform.position = new Vector3(7, 1, 3);
		Host.Press("Cancel");
		Host.Frame();
		Host.Click("Back");
		Host.Frames(2);
		Assert.Equal(7, PlayerPrefs.GetFloat("current_player_pos_x"));
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(player == null);

		// Loading the level again puts the player at the saved x, and Application.Quit also saves
		// the current position.
		player = Level();
		Assert.Equal(7, player.transform.position.x, 2);
		player.transform.position = new Vector3(-4, 1, 3);
		Application.Quit();
		Assert.Equal(-4, PlayerPrefs.GetFloat("current_player_pos_x"));
	}
}
