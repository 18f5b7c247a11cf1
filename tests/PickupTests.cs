/*
 * Tests health pickups with a player moved into trigger boxes made by Put. A single pickup gives
 * 25 and destroys itself, but refuses at full health, while a station gives health while Use is
 * held and refills its bar after the player leaves.
 */
using UnityEngine;
using Xunit;

public class PickupTests : GameTest
{
	[Fact]
	public void HealthPickupHealsBelowTheLimitAndSaysFullAtIt()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		HealthController health = player.GetComponent<HealthController>();
		PickupHealth pickup = Put<PickupHealth>("Pickup", new Vector3(0, 1, 10), Vector3.one * 2);
		pickup.Pickup = pickup.gameObject;
		pickup.healthController = health;
		Go(player, new Vector3(0, 1, 10));
		Assert.Contains("PRESS E TO PICKUP 25 HEALTH", ScreenText());
		Host.Press("Use");
		Host.Frames(2);
		// At 100 hit points the pickup only reports that health is full and stays. At 60 it heals
		// to 85 and is destroyed.
		Assert.Equal(100, health.HitPoints);
		Assert.Contains("HEALTH IS FULL", ScreenText());
		health.HitPoints = 60;
		Host.Press("Use");
		Host.Frames(2);
		Assert.Equal(85, health.HitPoints);
		Assert.True(pickup == null);
	}

	[Fact]
	public void StationGivesHealthWhileUseIsHeldAndRefillsWhenLeft()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		HealthController health = player.GetComponent<HealthController>();
		PickupHealthStation station = Put<PickupHealthStation>("Station", new Vector3(0, 1, 10), Vector3.one * 2);
		station.healthController = health;
		Host.Frame();
		Assert.Equal(100, station.statusBar.localScale.y);
		health.HitPoints = 50;
		Go(player, new Vector3(0, 1, 10));
		Assert.Contains("HOLD E TO REFILL HEALTH", ScreenText());
		Host.Hold("Use");
		Host.Seconds(2);
		Host.Release("Use");
		// Holding Use for two seconds gives 35 to 40 in steps of 5, and nothing more is given
		// after release. The bar shrinks by at most that amount, and 20 seconds away from the
		// station restores 18 to 20 of it.
		int given = health.HitPoints - 50;
		Assert.InRange(given, 35, 40);
		Assert.Equal(0, given % 5);
		Host.Seconds(2);
		Assert.Equal(50 + given, health.HitPoints);
		Assert.InRange(station.statusBar.localScale.y, 100 - given, 99);
		Go(player, new Vector3(0, 1, 0));
		Host.Seconds(20);
		Assert.InRange(station.statusBar.localScale.y, 100 - given + 18, 100 - given + 20);
	}
}
