/*
 * Checks the shark egg and monolith quest pickups and the like counter. The pickups are trigger
 * boxes built with Put and used with the Use button, and the tests read QuestTaker fields, screen
 * text and PlayerPrefs after frames pass.
 */
using UnityEngine;
using Xunit;

public class QuestTests : GameTest
{
	[Fact]
	public void SharkEggIsAddedOnUseOrRemovedAfterTenSeconds()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		PickupSharkEgg taken = Put<PickupSharkEgg>("Egg", new Vector3(0, 1, 10), Vector3.one * 2);
		PickupSharkEgg left = Put<PickupSharkEgg>("Egg2", new Vector3(0, 1, 30), Vector3.one * 2);
		// Pickup points at the trigger object itself, so the destruction checked below is of this
		// same object.
		taken.Pickup = taken.gameObject;
		left.Pickup = left.gameObject;
		Go(player, new Vector3(0, 1, 10));
		Assert.Contains("Press E to pickup egg", ScreenText());
		Host.Press("Use");
		Host.Frames(2);
		Assert.Equal(1, player.GetComponent<QuestTaker>().sharkEgg);
		Assert.True(taken == null);
		// The untouched egg is still there at 9.5 s and gone by 10.1 s, leaving a DestroyFX clone
		// behind.
		Host.Seconds(9.5f);
		Assert.True(left != null);
		Host.Seconds(0.6f);
		Assert.True(left == null);
		Assert.NotNull(GameObject.Find("DestroyFX(Clone)"));
	}

	[Fact]
	public void MonolithIsReplacedOnlyWhenCarriedAndCompletesTheQuest()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		// The jump height is raised to 2 so that completing the quest visibly resets it to 1.
		player.GetComponent<CharacterMotor>().jumping.baseHeight = 2;
		PickupMonolithComplete place = Put<PickupMonolithComplete>("Place", new Vector3(0, 1, 10), Vector3.one * 2);
		Fill(place.gameObject.AddComponent<UIMarker>());
		place.Pickup = place.gameObject;
		place.monolith = Scenes.Make("Monolith", "Untagged", Vector3.zero);
		Go(player, new Vector3(0, 1, 10));
		// Entering without a monolith keeps the placed monolith hidden, and Use then changes
		// nothing.
		Assert.False(place.monolith.activeSelf);
		Host.Press("Use");
		Host.Frames(2);
		Assert.False(player.GetComponent<QuestTaker>().completeQuest2);
		Assert.DoesNotContain("monolith", ScreenText());

		player.GetComponent<QuestTaker>().hasMonolith = true;
		Host.Frame();
		Assert.Contains("Press E to replace monolith", ScreenText());
		Host.Press("Use");
		Host.Frames(2);
		QuestTaker quest = player.GetComponent<QuestTaker>();
		Assert.True(quest.completeQuest2 && !quest.hasMonolith && place.monolith.activeSelf);
		// Completing the quest sets the default speed to 3. After the place object is destroyed at
		// 60 s, one second of walking from z 10 reaches about 13.
		Assert.Equal(3, player.GetComponent<PlayerDynamics>().playerSpeedDefault);
		Assert.Equal(1, player.GetComponent<CharacterMotor>().jumping.baseHeight);
		Host.Seconds(60.1f);
		Assert.True(place == null);
		Host.SetAxis("Vertical", 1);
		Host.Seconds(1);
		Assert.InRange(player.transform.position.z, 12.8f, 13.1f);
	}

	[Fact]
	public void LikeCounterShowsTheLikesAndGivesAchievement9OnceAt100()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		LikeCounter likes = player.GetComponent<LikeCounter>();
		// The count starts at 1 and is shown as "♡ 1".
		Assert.Equal("♡ 1", likes.likeText.text);
		likes.likeCount = 99;
		Host.Frame();
		// At 99 likes no achievement is stored; it is stored at 100.
		Assert.Equal(0, PlayerPrefs.GetInt("achievement_9"));
		likes.likeCount = 100;
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_9"));
		Assert.Equal("♡ 100", likes.likeText.text);
	}
}
