/*
 * Checks the letter reader and the two video pickups. The Video helper builds a MusicSource at
 * volume 0.7 and a trigger with its own audio source and marker, and lets the caller configure it.
 * It starts the film with Use and checks that look and movement are locked and the music muted
 * while it plays. Then it checks that one Use after about ten seconds gives control back and sets
 * the music volume to 1.
 */
using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
	[Fact]
	public void LetterOpensAndClosesByUseAndCancelAndClosesOnLeaving()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		TriggerLetter letter = Put<TriggerLetter>("Letter", new Vector3(0, 1, 10), Vector3.one * 2);
		Go(player, new Vector3(0, 1, 10));
		Assert.Contains("PRESS E TO READ LETTER", ScreenText());
		// Presses are spaced 0.2 to 0.3 s apart because a press right after a toggle is ignored,
		// as the next few asserts show with the letter staying open.
		Host.Seconds(0.2f);
		Host.Press("Use");
		Host.Frames(2);
		Assert.True(letter.canControl);
		Assert.Contains(Host.Screen, d => d.kind == "Box");
		Host.Press("Use");
		Host.Frame();
		Assert.True(letter.canControl);
		Host.Seconds(0.3f);
		Host.Press("Use");
		Host.Frame();
		Assert.False(letter.canControl);
		Host.Seconds(0.3f);
		Host.Press("Use");
		Host.Frame();
		// Cancel would open the pause menu too, which stops time before the letter sees it.
		player.GetComponent<SystemKojimaMessage>().canInput = player.GetComponent<MenuPause>().canInput = false;
		Host.Press("Cancel");
		Host.Frame();
		Assert.False(letter.canControl);
		Host.Seconds(0.3f);
		Host.Press("Use");
		Host.Frame();
		// Leaving the trigger closes an open letter.
		Go(player, Vector3.up);
		Assert.False(letter.canControl);
	}

	static T Video<T>(GameObject player, System.Action<T> setup) where T : MonoBehaviour
	{
		Host.Build(() => Scenes.Make("MusicSource", "MusicSource", Vector3.zero).AddComponent<AudioSource>().volume = 0.7f);
		T video = Put<T>("Video", new Vector3(0, 1, 10), Vector3.one * 2);
		video.gameObject.AddComponent<AudioSource>();
		Fill(video.gameObject.AddComponent<UIMarker>());
		setup(video);
		Go(player, new Vector3(0, 1, 10));
		Host.Press("Use");
		Host.Frame();
		Assert.False(player.GetComponent<PlayerMouseLook>().canControl);
		Assert.False(player.GetComponent<PlayerDynamics>().canControl);
		Assert.Equal(0, GameObject.FindWithTag("MusicSource").GetComponent<AudioSource>().volume);
		Assert.True(Heard("Movie"));
		Host.Seconds(9.8f);
		Assert.False(player.GetComponent<PlayerDynamics>().canControl);
		Host.Press("Use");
		Host.Seconds(0.3f);
		Assert.True(player.GetComponent<PlayerMouseLook>().canControl);
		Assert.True(player.GetComponent<PlayerDynamics>().canControl);
		Assert.Equal(1, GameObject.FindWithTag("MusicSource").GetComponent<AudioSource>().volume);
		// The film's own source plays exactly once.
		Assert.Single(Host.Heard, h => h.source == "movie");
		return video;
	}

	[Fact]
	public void VideoLocksControlsForTheFilmThenGivesALikeAndAchievement2Once()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		PickupVideo video = Video<PickupVideo>(player, v => v.Pickup = v.gameObject);
		// The pickup raises the like count from 1 to 2, stores achievement_2 and destroys itself.
		Assert.Equal(2, player.GetComponent<LikeCounter>().likeCount);
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_2"));
		Assert.True(video == null);
	}

	[Theory]
	[InlineData(1, "achievement_3")]
	[InlineData(2, "achievement_4")]
	public void ObjectiveVideoEnablesTheOtherObjectiveAndGivesItsAchievement(int baseNo, string achievement)
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		UIMarker other = Put<UIMarker>("Other", new Vector3(0, 1, 40), Vector3.one);
		// The other objective starts hidden and without collision, so the video is the thing that
		// turns it on.
		other.canShow = other.collider.enabled = false;
		PickupVideoObjective video = Video<PickupVideoObjective>(player, v => { v.otherObjective = other.gameObject; v.baseNo = baseNo; });
		Assert.True(other.canShow && other.collider.enabled);
		Assert.Equal(1, PlayerPrefs.GetInt(achievement));
		// baseNo picks which achievement is stored, and the other one is left at 0. The objective
		// video stays in the scene with its film stopped.
		Assert.Equal(0, PlayerPrefs.GetInt(baseNo == 1 ? "achievement_4" : "achievement_3"));
		Assert.False(video.Movie.isPlaying);
		Assert.True(video != null);
	}
}
