/*
 * Tests scene 1, the main menu, through simulated input. It covers the logo and menu fade-ins, the
 * intro and its achievement, the authors and settings pages, the stored screen, sound and option
 * values read at launch, the loading screen, and the menu music with its console commands. Menu
 * loads the scene and runs one frame. Restart between cases keeps the PlayerPrefs file, so a value
 * written in one run is read in the next.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static void Menu()
	{
		Scenes.Register();
		Host.LoadScene(1);
		Host.Frame();
	}

	/// <summary>
	/// Looks an item up by its exact text, so it must run only after that item is drawn.
	/// </summary>
	static float Alpha(string text) { return Host.Screen.Find(d => d.text == text).alpha; }

	[Fact]
	public void MainMenuFadesInAfterAKeyOrByItself()
	{
		// Without input the menu stays hidden. Jump starts the fade, and six seconds later Begin
		// is at least 0.6 opaque. With no key pressed, the fade starts by itself between 29 and 35
		// seconds.
		Menu();
		Assert.DoesNotContain("Begin", ScreenText());
		Host.Press("Jump");
		Host.Seconds(6);
		Assert.InRange(Alpha("Begin"), 0.6f, 1);

		Restart();
		Menu();
		Host.Seconds(29);
		Assert.DoesNotContain("Begin", ScreenText());
		Host.Seconds(6);
		Assert.InRange(Alpha("Begin"), 0.6f, 1);
	}

	[Fact]
	public void AuthorsSettingsApplyBeginAndQuit()
	{
		Menu();
		// Pressing Cancel and then waiting four seconds is the step these tests use before
		// clicking menu buttons.
		Host.Press("Cancel");
		Host.Seconds(4);
		Host.Click("Authors");
		Host.Frame();
		// The credits are the one label with line breaks: 24 lines, the first of which is a name
		// matched by the pattern.
		string credits = Host.Screen.Find(d => d.kind == "Label" && d.text.Contains("\n")).text;
		Assert.Equal(24, credits.Split('\n').Length);
		Assert.Matches("^(NIKO|MIRO|TOMA) (PLATOVSKY|VERENKOV|MALINOVICH)$", credits.Split('\n')[0]);

		Host.Click("Settings");
		Host.Frame();
		Assert.Contains("Label: Resolution 1920x1080", ScreenText());
		Assert.DoesNotContain(credits, ScreenText());
		// Slider 0 at 0.5 picks 800x600, clicking fullscreen turns it off, and slider 1 sets the
		// volume to 0.4. Apply stores all of them, sets the screen at once, and the page closes on
		// the next frame.
		Host.Slide(0, 0.5f);
		Host.Click("fullscreen");
		Host.Slide(1, 0.4f);
		Host.Click("Apply");
		Host.Frame();
		Assert.Equal(800, PlayerPrefs.GetInt("screen_width"));
		Assert.Equal(600, PlayerPrefs.GetInt("screen_height"));
		Assert.Equal(0, PlayerPrefs.GetInt("screen_fullscreen"));
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("sound_volume"));
		Assert.Equal(800, Screen.width);
		Assert.False(Screen.fullScreen);
		Host.Frame();
		Assert.DoesNotContain("Apply", ScreenText());

		Host.Click("Begin");
		Host.Frames(2);
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotNull(GameObject.FindWithTag("Player"));
		Restart();
		Menu();
		Host.Press("Cancel");
		Host.Seconds(4);
		Host.Click("Quit");
		Host.Frame();
		Assert.True(Host.Quit);
	}

	[Fact]
	public void LaunchAppliesStoredScreenAndVolumeOrWritesTheDefaults()
	{
		Menu();
		// With nothing stored, launch writes the defaults: fullscreen, width 1920, a 60 fps limit
		// also used as the target frame rate, and volume 1.
		Assert.Equal(1, PlayerPrefs.GetInt("screen_fullscreen"));
		Assert.Equal(1920, PlayerPrefs.GetInt("screen_width"));
		Assert.Equal(60, PlayerPrefs.GetInt("screen_fps_limit"));
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(1, PlayerPrefs.GetFloat("sound_volume"));

		// Values are stored before Restart so that the next launch applies them. A stored volume
		// of 0 is kept as 0 and not replaced by the default.
		PlayerPrefs.SetInt("screen_fullscreen", 0);
		PlayerPrefs.SetInt("screen_width", 1280);
		PlayerPrefs.SetInt("screen_height", 720);
		PlayerPrefs.SetInt("screen_fps_limit", 30);
		PlayerPrefs.SetFloat("sound_volume", 0.3f);
		Restart();
		Menu();
		Assert.False(Screen.fullScreen);
		Assert.Equal(1280, Screen.width);
		Assert.Equal(30, Application.targetFrameRate);
		Assert.Equal(0.3f, AudioListener.volume);

		PlayerPrefs.SetFloat("sound_volume", 0);
		Restart();
		Menu();
		Assert.Equal(0, AudioListener.volume);
	}

	/// <summary>
	/// Each row gives the stored postprocessing value, the value after the check, and whether the
	/// effects are on. 0 is rewritten as 2, and 1 turns the effects off.
	/// </summary>
	[Theory]
	[InlineData(0, 2, true)]
	[InlineData(1, 1, false)]
	[InlineData(2, 2, true)]
	public void CheckPostProcSwitchesTheCameraEffects(int stored, int written, bool on)
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		GameObject camera = GameObject.FindWithTag("MainCamera");
		PlayerPrefs.SetInt("postprocessing", stored);
		player.SendMessage("CheckPostProc");
		Assert.Equal(written, PlayerPrefs.GetInt("postprocessing"));
		Assert.Equal(on, camera.GetComponent<Vignetting>().enabled);
		Assert.Equal(on, camera.GetComponent<GlitchDigital>().enabled);

		// GlitchAnalog is set opposite to the expected state so that only MenuMain's own
		// CheckPostProc can put it right.
		camera.GetComponent<GlitchAnalog>().enabled = !on;
		Scene(() => Scenes.Make("MainMenu", "Untagged", Vector3.zero).AddComponent<MenuMain>().CheckPostProc());
		Assert.Equal(on, camera.GetComponent<GlitchAnalog>().enabled);
	}

	[Fact]
	public void OtherChecksApplyStoredValuesOrWriteDefaults()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		MenuMain menu = null;
		Scene(() => menu = Scenes.Make("MainMenu", "Untagged", Vector3.zero).AddComponent<MenuMain>());
		// The checks are sent to the player by message and called on MenuMain directly. With
		// nothing stored they write defaults: vsync 0, graphics 2 applied as quality level 1,
		// field of view 60, sensitivity 3 and width 1920.
		foreach (string check in new[] { "CheckVSync", "CheckGraph", "CheckFov", "CheckScreen" }) player.SendMessage(check);
		menu.CheckMouseSens();
		menu.CheckMouseInvert();
		Assert.Equal(0, QualitySettings.vSyncCount);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Equal(2, PlayerPrefs.GetInt("graphics"));
		Assert.Equal(60, PlayerPrefs.GetInt("field_of_view"));
		Assert.Equal(3, PlayerPrefs.GetFloat("mouse_sensitivity"));
		Assert.Equal(1920, PlayerPrefs.GetInt("screen_width"));

		// Stored vsync 2 is applied as it is, and field of view 75 reaches the main camera.
		// Graphics 1 gives quality level 0 and graphics 2 gives level 1, so the quality level is
		// the stored value minus one.
		PlayerPrefs.SetInt("screen_vsync", 2);
		PlayerPrefs.SetInt("graphics", 1);
		PlayerPrefs.SetInt("field_of_view", 75);
		foreach (string check in new[] { "CheckVSync", "CheckGraph", "CheckFov" }) player.SendMessage(check);
		Assert.Equal(2, QualitySettings.vSyncCount);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.Equal(75, GameObject.FindWithTag("MainCamera").GetComponent<Camera>().fieldOfView);
		PlayerPrefs.SetInt("graphics", 2);
		menu.CheckGraph();
		Assert.Equal(1, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void IntroUnlocksAchievementOnlyWhenWatchedThrough()
	{
		Menu();
		// Cancel skips the intro and leaves achievement 1 locked. Letting the intro run for 31
		// seconds unlocks it and shows a notice, which is gone five seconds later.
		Host.Press("Cancel");
		Host.Seconds(31);
		Assert.Equal(0, PlayerPrefs.GetInt("achievement_1"));

		Restart();
		Menu();
		Host.Seconds(10);
		// The item drawn second at ten seconds must be nearly opaque by then.
		Assert.InRange(Alpha(Host.Screen[1].text), 0.9f, 1);
		Host.Seconds(21);
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_1"));
		Assert.Contains("ACHIEVEMENT 1 UNLOCKED", ScreenText());
		Host.Seconds(5);
		Assert.DoesNotContain("ACHIEVEMENT", ScreenText());
	}

	[Fact]
	public void LogoFadesInAfterAKeyOrAfter30Seconds()
	{
		// The logo stays hidden for 29 seconds and is shown by 32, or it appears in the frame
		// after Jump.
		Menu();
		Host.Seconds(29);
		Assert.DoesNotContain("M A N", ScreenText());
		Host.Seconds(3);
		Assert.Contains("Label: M A N\nLabel: S T A N D I N G", ScreenText());
		Restart();
		Menu();
		Host.Press("Jump");
		Host.Frame();
		Assert.Contains("Label: S T A N D I N G", ScreenText());
	}

	[Fact]
	public void LoadingScreenDrawsAGrowingBarThenLoadsTheNextScene()
	{
		Scenes.Register();
		Host.LoadScene(1);
		GameObject screen = null;
		// Fill gives the loading screen its textures. The loadingBar item widens each frame, and
		// after five more frames level 2 is loaded and the screen object is gone.
		Scene(() => screen = Fill(Scenes.Make("Loading", "Untagged", Vector3.zero).AddComponent<LoadingScreen>()).gameObject);
		float first = Host.Screen.Find(d => d.text == "loadingBar").rect.width;
		Host.Frame();
		Assert.True(Host.Screen.Find(d => d.text == "loadingBar").rect.width > first);
		Host.Frames(5);
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(screen == null);
	}

	[Fact]
	public void MenuMusicPlaysKeepsAcrossScenesAndConsoleSwitchesItAndGivesAchievement8()
	{
		Menu();
		// Exactly one menu_theme play is heard, and it is still the only one after Begin loads
		// level 2 with MenuMusic kept.
		Assert.Single(Host.Heard, h => h.clip == "menu_theme");
		Host.Press("Cancel");
		Host.Seconds(4);
		Host.Click("Begin");
		Host.Frames(2);
		Assert.NotNull(GameObject.Find("MenuMusic"));
		Assert.Single(Host.Heard, h => h.clip == "menu_theme");
		// BackQuote opens the console, and each typed command runs on the Return after it. "super
		// music" plays super_music on the kept MenuMusic source, and "give me hidden achievement"
		// sets achievement_8.
		Host.KeyDown(KeyCode.BackQuote);
		Host.Type("super music");
		Host.Frame();
		Host.SendKey(KeyCode.Return);
		Host.Frame();
		Assert.True(Heard("super_music"));
		Assert.True(GameObject.Find("MenuMusic").GetComponent<AudioSource>().isPlaying);
		Host.Type("give me hidden achievement");
		Host.Frame();
		Host.SendKey(KeyCode.Return);
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_8"));
	}
}
