/*
 * Checks the boss fight, the boss turret, timed events and their cooldown, and the objective and
 * key, on the world WaveTests.World builds for a given progress. Events show through
 * EventController.Event and the spawner's canSpawn. Objectives go through ObjectiveController,
 * whose key state also decides whether the hermetic door opens.
 */
using UnityEngine;
using Xunit;

public class EventTests : GameTest
{
	[Fact]
	public void BossTriggerStartsTheFightOnceAndTheBossDiesOnlyAfterItsWeakPoints()
	{
		EnemyController enemies = WaveTests.World(20, new Vector3(0, 1, 60));
		ObjectiveController objectives = GameObject.FindWithTag("ObjectiveSpawner").GetComponent<ObjectiveController>();
		GameObject weakPoint = null;
		Host.Build(() =>
		{
			BossEnemy boss = Prefab<BossEnemy>("Boss");
			boss.bossTurret = Fill(Scenes.Make("BossTurret", "Untagged", Vector3.zero, boss.transform).AddComponent<BossTurret>());
			boss.bossTurret.bullet.AddComponent<EnemyBullet>();
			weakPoint = Scenes.Make("WeakPoint", "Untagged", Vector3.zero, boss.transform);
			boss.weakPoint = new[] { weakPoint };
			objectives.objectiveBoss = boss.gameObject;
		});
		Host.Seconds(0.2f);
		// Entering, leaving and entering the trigger again starts the fight once, giving a single
		// boss clone with 70 HitPoints.
		Put<BossTrigger>("BossTrigger", new Vector3(0, 1, 20), Vector3.one * 2);
		GameObject player = GameObject.FindWithTag("Player");
		Go(player, new Vector3(0, 1, 20));
		Go(player, Vector3.up);
		Go(player, new Vector3(0, 1, 20));
		EventController events = enemies.GetComponent<EventController>();
		Assert.True(events.Event && enemies.canSpawn);
		BossEnemy fighter = GameObject.Find("Boss(Clone)").GetComponent<BossEnemy>();
		Assert.Equal(70, fighter.HitPoints);
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == "Boss(Clone)");
		// After 1 s the boss has turned to about 180 degrees yaw. Its turret cannot shoot then but
		// can by 3.1 s.
		Host.Seconds(1);
		Assert.InRange(fighter.transform.eulerAngles.y, 175, 185);
		Assert.False(fighter.bossTurret.canShoot);
		Host.Seconds(2.1f);
		Assert.True(fighter.bossTurret.canShoot);

		// 100 damage while a weak point remains leaves HitPoints at 70 and plays hitSound. Once
		// the weak point is destroyed, the same damage kills the boss and ends both the event and
		// spawning.
		fighter.SendMessage("ApplyDamage", 100f);
		Host.Frame();
		Assert.Equal(70, fighter.HitPoints);
		Assert.True(Heard("hitSound"));
		Object.Destroy(fighter.weakPoint[0]);
		Host.Frame();
		fighter.SendMessage("ApplyDamage", 100f);
		Host.Frame();
		Assert.True(fighter == null);
		Assert.NotNull(GameObject.Find("deadModel(Clone)"));
		Assert.False(events.Event || enemies.canSpawn);
	}

	[Fact]
	public void BossTurretShootsAfterItSeesThePlayer()
	{
		WaveTests.World(10, Vector3.zero);
		BossTurret turret = null;
		Host.Build(() => turret = Fill(Scenes.Make("BossTurret", "Untagged", new Vector3(0, 1, 8)).AddComponent<BossTurret>()));
		turret.bullet.AddComponent<EnemyBullet>();
		// The turret is silent for 4 s until canShoot is set, then fires 3 to 6 shots in the next
		// 4 s.
		Host.Seconds(4);
		Assert.Empty(Host.Heard);
		turret.canShoot = true;
		Host.Seconds(4);
		Assert.InRange(Host.Heard.FindAll(h => h.clip == "fireSound").Count, 3, 6);
		Assert.NotNull(GameObject.Find("bullet(Clone)"));
	}

	[Fact]
	public void EventsRunOffTheMultiplesOfFiveAndSwitchSpawnerObjectiveDoorEffectsAndFrost()
	{
		EnemyController enemies = WaveTests.World(10, new Vector3(0, 1, 60));
		EventController events = enemies.GetComponent<EventController>();
		// Progress 10 starts no event in 200 s. Progress 11 does, and the loop runs frames until
		// the event starts, giving up at 300 s.
		Host.Seconds(200);
		Assert.False(events.Event);

		Restart();
		enemies = WaveTests.World(11, new Vector3(0, 1, 60));
		events = enemies.GetComponent<EventController>();
		GameObject fx = null;
		EventEffectController effect = Put<EventEffectController>("Effect", Vector3.zero, Vector3.one);
		effect.tag = "EventEffect";
		Host.Build(() => effect.objectFX = fx = Scenes.Make("Fx", "Untagged", Vector3.zero));
		HermeticDoorController door = GameObject.FindWithTag("HermeticDoor").GetComponent<HermeticDoorController>();
		// The door is opened first so the event can be seen taking control of it.
		door.DoorOpen();
		while (!events.Event && Time.time < 300) Host.Frame();
		Assert.True(events.Event);
		Host.Frame();
		Assert.True(enemies.canSpawn && fx.activeSelf && !door.canControl);
		// The event spawns one Hazard, and after 10 s the frost screen's bump amount is between 10
		// and 128.
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == "Hazard(Clone)");
		Host.Seconds(10);
		Assert.InRange(events.frostScreen.renderer.material.GetFloat("_BumpAmt"), 10, 128);

		DestructibleObjective hazard = GameObject.Find("Hazard(Clone)").GetComponent<DestructibleObjective>();
		// Destroying the hazard ends the event within 0.1 s, hides the effect and leaves
		// currentEvent at 1.
		hazard.SendMessage("ApplyDamage", 100f);
		Host.Seconds(0.1f);
		Assert.False(events.Event || enemies.canSpawn || fx.activeSelf);
		Assert.Equal(1, events.currentEvent);
		Assert.NotNull(GameObject.Find("DeadModel(Clone)"));
	}

	[Fact]
	public void TheThirdEventInTheShortWindowIsRefusedUntilTheCooldownEnds()
	{
		EnemyController enemies = WaveTests.World(10, new Vector3(0, 1, 60));
		EventController events = enemies.GetComponent<EventController>();
		Host.Seconds(0.2f);
		// Two events in a row, each switched on and off, are allowed. A third right after is
		// refused and is allowed again after 61 s.
		for (int i = 0; i < 2; i++)
		{
			events.EventOn();
			Assert.True(events.Event);
			events.EventOff();
		}
		events.EventOn();
		Assert.False(events.Event);
		Host.Seconds(61);
		events.EventOn();
		Assert.True(events.Event);
	}

	[Fact]
	public void TakingTheKeyWithUseUnlocksTheHermeticDoor()
	{
		WaveTests.World(26, new Vector3(0, 1, 60));
		ObjectiveController objectives = GameObject.FindWithTag("ObjectiveSpawner").GetComponent<ObjectiveController>();
		objectives.key = Prefab<PickupKey>("Key").gameObject;
		objectives.key.collider.isTrigger = true;
		// Seed 2 fixes the random rolls, and with it the key is taken with Use at z 60.
		Host.Seed(2);
		Host.Seconds(0.2f);
		GameObject player = GameObject.FindWithTag("Player");
		HermeticDoorController door = GameObject.FindWithTag("HermeticDoor").GetComponent<HermeticDoorController>();
		// At z -30, without the key, the door prompt reads DOOR LOCKED.
		Go(player, new Vector3(0, 1, -30));
		Assert.Contains("DOOR LOCKED", ScreenText());

		Go(player, new Vector3(0, 1, 60));
		Host.Press("Use");
		Host.Frame();
		Assert.True(objectives.haveKey);
		Assert.Null(GameObject.Find("Key(Clone)"));
		// With the key held, Use at the door opens it and shows the close prompt.
		Go(player, new Vector3(0, 1, -30));
		Host.Seconds(1);
		Host.Press("Use");
		Host.Frame();
		Assert.True(door.canControl);
		Assert.Contains("PRESS E TO CLOSE DOOR", ScreenText());
	}

	/// <summary>
	/// Progress 20 gives the boss, while 21 and 26 give the hazard. At 26 haveKey is false and a
	/// key clone exists, while at 20 and 21 the key is already held.
	/// </summary>
	[Theory]
	[InlineData(20, "Boss(Clone)", true)]
	[InlineData(21, "Hazard(Clone)", true)]
	[InlineData(26, "Hazard(Clone)", false)]
	public void ObjectiveIsTheHazardOrTheBossByProgressAndTheKeyComesFromTwentyFive(int progress, string objective, bool haveKey)
	{
		WaveTests.World(progress, new Vector3(0, 1, 60));
		ObjectiveController objectives = GameObject.FindWithTag("ObjectiveSpawner").GetComponent<ObjectiveController>();
		objectives.objectiveBoss = Prefab<BossEnemy>("Boss").gameObject;
		Host.Seed(2);
		Host.Seconds(0.2f);
		objectives.MakeObjective();
		Host.Frame();
		Assert.NotNull(GameObject.Find(objective));
		Assert.Equal(haveKey, objectives.haveKey);
		Assert.Equal(!haveKey, GameObject.Find("key(Clone)") != null);
	}
}
