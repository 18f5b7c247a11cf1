/*
 * Checks how progress passes along sector waypoints, when the controls box is shown, and when the
 * sector-five tutorial hints play and are stored. The waypoints are built with Put and wired by
 * hand. The Tutorial helper builds an inactive holder for the weapon and map controllers plus a
 * door tagged HermeticDoor. The tests move the player with Go and read screen text, heard clips
 * and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
	[Fact]
	public void SectorTextAndWaypointsHandOnByEntryAndByUse()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		GameDataProgress progress = GameObject.FindWithTag("GameDataProgress").GetComponent<GameDataProgress>();
		// The starting progress of 10 is shown as SECTOR 10.
		Assert.Equal("SECTOR 10", progress.progressText.text);
		// A source tagged MusicSource is built for the music trigger placed on the second
		// waypoint.
		Host.Build(() => Scenes.Make("Music", "MusicSource", Vector3.zero).AddComponent<AudioSource>());
		GameDataProgressWaypoint second = Put<GameDataProgressWaypoint>("Second", new Vector3(0, 1, 20), Vector3.one * 2);
		TriggerMusicPlay music = second.gameObject.AddComponent<TriggerMusicPlay>();
		Fill(second.gameObject.AddComponent<UIMarker>());
		// The second waypoint starts fully off, with no input, no marker and no music, so only the
		// first waypoint can wake it.
		music.canInput = music.canPlay = second.canInput = second.GetComponent<UIMarker>().canShow = false;
		second.needUse = true;
		second.nextWaypoint = null;
		second.currentProgress = 12;
		GameDataProgressWaypoint first = Put<GameDataProgressWaypoint>("First", new Vector3(0, 1, 10), Vector3.one * 2);
		Fill(first.gameObject.AddComponent<UIMarker>());
		first.currentProgress = 11;
		first.nextWaypoint = second.gameObject;
		first.gameDataProgress = second.gameDataProgress = progress;
		Host.Frame();

		// Pressing Use at the second waypoint before the first is reached leaves progress at 10.
		Go(player, new Vector3(0, 1, 20));
		Host.Press("Use");
		Host.Frame();
		Assert.Equal(10, progress.currentProgress);
		Go(player, new Vector3(0, 1, 10));
		// The first waypoint does not need Use, so entering it sets 11. It hides its own marker
		// and turns on the second waypoint, its marker and its music trigger.
		Assert.Equal(11, progress.currentProgress);
		Assert.False(first.GetComponent<UIMarker>().canShow);
		Assert.True(second.canInput && second.GetComponent<UIMarker>().canShow && music.canInput && music.canPlay);
		Go(player, new Vector3(0, 1, 20));
		// The second waypoint needs Use: entering it keeps progress at 11, Use raises it to 12,
		// and then its own input is switched off.
		Assert.Equal(11, progress.currentProgress);
		Host.Press("Use");
		Host.Frame();
		Assert.Equal(12, progress.currentProgress);
		Assert.False(second.canInput);
	}

	[Fact]
	public void ControlsBoxShowsForTenSecondsOnlyOnAFirstRun()
	{
		PlayerScene(new Vector3(0, 1, 0));
		// The box is not shown at start, appears by 1.5 s and is gone by 11.5 s, so it lasts about
		// ten seconds.
		Assert.DoesNotContain("WSAD - move", ScreenText());
		Host.Seconds(1.5f);
		Assert.Contains("WSAD - move", ScreenText());
		Host.Seconds(10);
		Assert.DoesNotContain("WSAD - move", ScreenText());
		// The first run has been stored by now, so the next run never shows the box.
		Restart();
		PlayerScene(new Vector3(0, 1, 0));
		Host.Seconds(2);
		Assert.DoesNotContain("WSAD - move", ScreenText());
	}

	static TriggerTutorial Tutorial(tutorialType type)
	{
		GameObject held = null;
		Host.Build(() =>
		{
			held = Scenes.Make("Held", "Untagged", Vector3.zero);
			held.SetActive(false);
			held.AddComponent<WeaponController>();
			held.AddComponent<MapController>();
			if (GameObject.FindWithTag("HermeticDoor") == null) Scenes.Make("HermeticDoor", "HermeticDoor", new Vector3(0, 1, 30));
		});
		TriggerTutorial tutorial = Put<TriggerTutorial>("Tutorial", new Vector3(0, 1, 10), Vector3.one * 2);
		tutorial.Type = type;
		tutorial.mapController = held.GetComponent<MapController>();
		tutorial.weaponController = held.GetComponent<WeaponController>();
		return tutorial;
	}

	[Fact]
	public void SectorFiveHintsPlayOnceEachAndAreRemembered()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		// Hints are expected only at progress 5.
		GameObject.FindWithTag("GameDataProgress").GetComponent<GameDataProgress>().currentProgress = 5;
		TriggerTutorial map = Tutorial(tutorialType.Map);
		Host.Frames(10);
		Go(player, new Vector3(0, 1, 10));
		Assert.Contains("(КЛАВИША TAB)", ScreenText());
		Assert.True(Heard("TutorialMapSound"));
		// Entering the map hint shows the TAB text, plays its sound and stores step 1.
		Assert.Equal(1, PlayerPrefs.GetInt("skip_tutorial"));
		Host.Seconds(10.1f);
		// After ten seconds the hint gives map control back and clears its text; by about 30 s a
		// second hint with key F follows and step 2 is stored.
		Assert.True(map.mapController.canControl);
		Assert.DoesNotContain("TAB", ScreenText());
		Host.Seconds(20);
		Assert.Contains("(КЛАВИША F)", ScreenText());
		Assert.Equal(2, PlayerPrefs.GetInt("skip_tutorial"));

		Restart();
		player = PlayerScene(new Vector3(0, 1, 0));
		GameObject.FindWithTag("GameDataProgress").GetComponent<GameDataProgress>().currentProgress = 5;
		Tutorial(tutorialType.Map);
		TriggerTutorial noWeapon = Tutorial(tutorialType.NoWeapon);
		Host.Frames(10);
		// Ten frames in, the no-weapon trigger is expected at z 30, the door's position, and not
		// at z 10 where Put placed it.
		Assert.Equal(30, noWeapon.transform.position.z);
		Go(player, new Vector3(0, 1, 10));
		// With step 2 stored from the first run, the map hint stays silent, while the no-weapon
		// hint shows and stores step 3.
		Assert.DoesNotContain("TAB", ScreenText());
		Go(player, new Vector3(0, 1, 30));
		Assert.Contains("БЕЗ ОРУЖИЯ", ScreenText());
		Assert.Equal(3, PlayerPrefs.GetInt("skip_tutorial"));

		// Both triggers entered in one session: the no-weapon hint stays the last one stored.
		Restart();
		PlayerPrefs.SetInt("skip_tutorial", 0);
		player = PlayerScene(new Vector3(0, 1, 0));
		GameObject.FindWithTag("GameDataProgress").GetComponent<GameDataProgress>().currentProgress = 5;
		Tutorial(tutorialType.Map);
		Tutorial(tutorialType.NoWeapon);
		Host.Frames(10);
		Go(player, new Vector3(0, 1, 10));
		Go(player, new Vector3(0, 1, 30));
		Assert.Equal(3, PlayerPrefs.GetInt("skip_tutorial"));
		// Thirty-one more seconds pass without the flashlight sound, and the stored step stays at
		// 3.
		Host.Seconds(31);
		Assert.False(Heard("TutorialFlashlightSound"));
		Assert.Equal(3, PlayerPrefs.GetInt("skip_tutorial"));
	}

	[Fact]
	public void NoHintOutsideSectorFive()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		Tutorial(tutorialType.Map);
		Host.Frames(10);
		Go(player, new Vector3(0, 1, 10));
		Host.Frame();
		// Progress stays at the default 10 here, so entering the trigger stores nothing and
		// skip_tutorial reads 0.
		Assert.Equal(0, PlayerPrefs.GetInt("skip_tutorial"));
	}
}
