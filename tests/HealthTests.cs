/*
 * Drives the player's HealthController through falls, damage, the HUD bar, pains, trips, recovery
 * and death, and checks hit points, speeds, control flags and heard clips. Each test builds its
 * scene with the GameTest helpers, then moves time on with Host.Frame or Host.Seconds before it
 * asserts. Damage sent with SendMessage is checked at once, while HUD changes and death effects
 * need a frame to run.
 */
using UnityEngine;
using Xunit;

public class HealthTests : GameTest
{
	/// <summary>
	/// Each row gives a drop height, the hit points left on landing and whether the landing tripped
	/// the player. A 3-unit drop does nothing, 8 trips without damage, 15 costs 5, 30 leaves 5 and
	/// 50 kills, so control is lost only at 0 hit points.
	/// </summary>
	[Theory]
	[InlineData(3, 100, false)]
	[InlineData(8, 100, true)]
	[InlineData(15, 95, true)]
	[InlineData(30, 5, true)]
	[InlineData(50, 0, false)]
	public void FallDamageFollowsTheImpactSpeedBands(float height, int hitPoints, bool tripped)
	{
		// The player stands at y 1 on this floor, as in the other tests, so height is the drop
		// above that standing position.
		GameObject player = PlayerScene(new Vector3(0, 1 + height, 0));
		PlayerDynamics dynamics = player.GetComponent<PlayerDynamics>();
		// The fall timer limit is set before any falling frame runs, and the band table above
		// holds for this value.
		dynamics.TimerFallMax = 0.5f;
		while (!player.GetComponent<CharacterController>().isGrounded) Host.Frame();
		Assert.Equal(hitPoints, player.GetComponent<HealthController>().HitPoints);
		// 2.5 is half of the normal forward speed of 5, which is the slowdown a trip leaves right
		// after landing.
		Assert.Equal(tripped ? 2.5f : 5, dynamics.player_forward_speed);
		Assert.Equal(hitPoints > 0, dynamics.canControl);
	}

	[Fact]
	public void DeathTakesControlAndRestartsOnlyAfterTheDelay()
	{
		// Scene 2 is the playable level, and one frame lets its objects start before the player is
		// found by tag.
		Scenes.Register();
		Host.LoadScene(2);
		Host.Frame();
		GameObject player = GameObject.FindWithTag("Player");
		// 150 damage is more than the 100 starting hit points, so the player dies and the next
		// frame applies the death state.
		player.SendMessage("PlayerApplyDamage", 150f);
		Host.Frame();
		Assert.False(player.GetComponent<PlayerMouseLook>().canControl);
		Assert.False(player.GetComponent<PlayerDynamics>().canControl);
		// Movement and look stop, but the pause component still takes input so a restart key can
		// be read.
		Assert.True(player.GetComponent<MenuPause>().canInput);
		// Use pressed one second after death does not restart the level, so the player object is
		// still there.
		Host.Seconds(1);
		Host.Press("Use");
		Host.Frames(2);
		// This uses Unity's overloaded equality, so the check becomes true once the object has
		// been destroyed.
		Assert.True(player != null);
		// Two more seconds pass the delay, and Jump then reloads the level, which destroys the old
		// player and brings a new one with 100 hit points.
		Host.Seconds(2);
		Host.Press("Jump");
		Host.Frames(2);
		Assert.True(player == null);
		Assert.Equal(100, GameObject.FindWithTag("Player").GetComponent<HealthController>().HitPoints);
	}
}

public class HealthRuleTests : GameTest
{
	[Fact]
	public void DamageIsTruncatedAndThePainIsRateLimited()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		HealthController health = player.GetComponent<HealthController>();
		Host.Seconds(1);
		// 7.9 is truncated to 7, which leaves 92, and the vignette is set to its full intensity of
		// 5.
		player.SendMessage("PlayerApplyDamage", 7.9f);
		Assert.Equal(92, health.HitPoints);
		Assert.Equal(5, health.VignettingComponent.intensity);
		// A hit 0.3 s later still lowers hit points but does not reset the fading vignette. A hit
		// at 0.6 s resets it to 5, so the pain limit lies between 0.3 and 0.6 seconds.
		Host.Seconds(0.3f);
		player.SendMessage("PlayerApplyDamage", 1f);
		Assert.Equal(91, health.HitPoints);
		Assert.True(health.VignettingComponent.intensity < 5);
		Host.Seconds(0.3f);
		player.SendMessage("PlayerApplyDamage", 1f);
		Assert.Equal(5, health.VignettingComponent.intensity);
	}

	[Fact]
	public void TheHudShowsElevenBandsAndBlinksYellowThenRedWhenLow()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		HealthController health = player.GetComponent<HealthController>();
		// Band i is shown for 10·i hit points. Fill gave HPTextures 11 placeholders, so every band
		// has a texture of its own to compare against.
		int[] hitPoints = { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
		for (int band = 0; band < 11; band++)
		{
			health.HitPoints = hitPoints[band];
			Host.Frame();
			Assert.Same(health.HPTextures[band], health.HPMaterial.mainTexture);
		}
		// At 31 the bar stays white at 0.1 alpha. At 30 it turns yellow and its alpha blinks, and
		// at 10 green drops to 0, which makes it red.
		health.HitPoints = 31;
		Host.Frame();
		Assert.Equal(new Color(1, 1, 1, 0.1f), health.HPMaterial.color);
		health.HitPoints = 30;
		Host.Frame();
		Color yellow = health.HPMaterial.color;
		Assert.True(yellow.b == 0 && yellow.g == 1);
		Host.Seconds(0.25f);
		Assert.NotEqual(yellow.a, health.HPMaterial.color.a);
		health.HitPoints = 10;
		Host.Frame();
		Assert.Equal(0, health.HPMaterial.color.g);
	}

	[Fact]
	public void PainsTripAndRecovery()
	{
		GameObject player = null;
		Scene(() =>
		{
			Scenes.Box<BoxCollider>("Floor", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200), false);
			player = Scenes.Player(new Vector3(0, 1, 0));
			// The backwards speed is set to 3 so the trip's halving of it can be told apart from
			// the forward speed. This scene has no Achievements object.
			player.GetComponent<PlayerDynamics>().player_backwards_speed = 3;
		});
		HealthController health = player.GetComponent<HealthController>();
		PlayerDynamics dynamics = player.GetComponent<PlayerDynamics>();
		// Heavy pain at full health plays its own clip but not low_health. At 10 hit points, small
		// pain adds low_health and the full vignette.
		health.PlayerHeavyPain();
		Assert.True(Heard("heavy_pain"));
		Assert.False(Heard("low_health"));
		health.HitPoints = 10;
		health.PlayerSmallPain();
		Assert.True(Heard("low_health"));
		Assert.Equal(5, health.VignettingComponent.intensity);

		// A trip halves the forward and backwards speeds and restores both after about a second.
		// While sitting, the sideways speed is still 5 after a trip.
		health.StartCoroutine(health.PlayerTripped());
		Assert.Equal(2.5f, dynamics.player_forward_speed);
		Assert.Equal(1.5f, dynamics.player_backwards_speed);
		Host.Seconds(1.1f);
		Assert.Equal(5, dynamics.player_forward_speed);
		Assert.Equal(3, dynamics.player_backwards_speed);
		dynamics.Sit = true;
		health.StartCoroutine(health.PlayerTripped());
		Assert.Equal(5, dynamics.player_sideways_speed);

		// Recovery from 5 gains 5 by 5.1 s and reaches 25 after 15 more seconds, which is 5 every
		// 5 seconds. Starting at 3, it gives nothing over 21 seconds.
		health.HitPoints = 5;
		health.StartCoroutine(health.PlayerRecovery());
		Host.Seconds(5.1f);
		Assert.Equal(10, health.HitPoints);
		Host.Seconds(15);
		Assert.Equal(25, health.HitPoints);
		health.HitPoints = 3;
		health.StartCoroutine(health.PlayerRecovery());
		Host.Seconds(21);
		Assert.Equal(3, health.HitPoints);
	}
}
