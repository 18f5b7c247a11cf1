/*
 * Checks enemy waves, blockers, traps, turrets, spawners and spawn toggles. World builds the
 * player and sets the progress, then places one spawn point of each kind at spawnAt. It also
 * builds the spawner object with its enemy and event controllers, a prefab for each enemy kind, an
 * objective spawner and a door tagged HermeticDoor. Count finds spawned enemies by clone name. The
 * tests change canSpawn, the limits or the resources on the returned controller, advance time, and
 * count clones and hit points.
 */
using UnityEngine;
using Xunit;

public class WaveTests : GameTest
{
	/// <summary>The player, and an enemy spawner with its prefabs, spawn points at spawnAt, and the
	/// event, objective and hermetic door objects it drives.</summary>
	internal static EnemyController World(int progress, Vector3 spawnAt)
	{
		PlayerScene(Vector3.up);
		GameObject.FindWithTag("GameDataProgress").GetComponent<GameDataProgress>().currentProgress = progress;
		EnemyController enemies = null;
		Host.Build(() =>
		{
			foreach (string tag in new[] { "EnemySpawnPoint", "EnemyBlockerSpawnPoint", "EnemyTrapSpawnPoint", "EnemyTurretSpawnPoint", "ObjectiveSpawnPoint" })
				Scenes.Make(tag, tag, spawnAt);
			GameObject spawner = Scenes.Make("EnemySpawner", "EnemySpawner", Vector3.zero);
			enemies = Fill(spawner.AddComponent<EnemyController>());
			EventController events = spawner.AddComponent<EventController>();
			events.frostScreen = Scenes.Make("Frost", "Untagged", Vector3.zero);
			events.frostScreen.AddComponent<Renderer>().sharedMaterial = Host.Material("frost");
			enemies.resourceController = GameObject.FindWithTag("GameDataProgress").GetComponent<ResourceController>();
			// Resources start at 100, so blockers come only once a test sets them to 0.
			enemies.resourceController.currentResource = 100;
			enemies.enemy = Prefab<SystemEnemy>("Enemy").gameObject;
			enemies.enemyArrow = Prefab<SystemEnemyArrow>("Arrow").gameObject;
			enemies.enemyBomb = Prefab<SystemEnemyBomb>("Bomb").gameObject;
			enemies.enemyBomb.AddComponent<Rigidbody>();
			EnemyBlockerSpawner blocker = Prefab<EnemyBlockerSpawner>("Blocker");
			blocker.enemy = Prefab<SystemEnemyBlocker>("BlockerEnemy").gameObject;
			enemies.enemyBlocker = blocker.gameObject;
			SystemEnemyTrap trap = Prefab<SystemEnemyTrap>("Trap");
			trap.enemyTrapTrigger = trap.gameObject.AddComponent<EnemyTrapTrigger>();
			enemies.enemyTrap = trap.gameObject;
			enemies.enemyTurret = Prefab<SystemEnemyTurret>("Turret").gameObject;
			foreach (GameObject prefab in new[] { enemies.enemy, enemies.enemyArrow, enemies.enemyBomb })
				prefab.GetComponent<BoxCollider>().isTrigger = true;
			ObjectiveController objectives = Fill(Scenes.Make("ObjectiveSpawner", "ObjectiveSpawner", Vector3.zero).AddComponent<ObjectiveController>());
			objectives.objectiveHazard = Prefab<DestructibleObjective>("Hazard").gameObject;
			Fill(Scenes.Box<HermeticDoorController>("HermeticDoor", new Vector3(0, 1, -30), Vector3.one, true)).tag = "HermeticDoor";
		});
		return enemies;
	}

	/// <summary>
	/// Unity names an instance after its prefab with "(Clone)" added, so counting untagged objects
	/// by exact name counts the spawned enemies of one kind.
	/// </summary>
	static int Count(string name) { return System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == name).Length; }

	[Fact]
	public void WavesSpawnOffTheMultiplesOfFiveUpToTheCapWithHitPointsRaisedByProgress()
	{
		// Progress 10 is a multiple of five, so no wave spawns in 20 s even with canSpawn on.
		EnemyController enemies = World(10, new Vector3(0, 1, 80));
		Host.Seconds(0.2f);
		enemies.canSpawn = true;
		Host.Seconds(20);
		Assert.Equal(0, enemies.curCount);

		Restart();
		enemies = World(11, new Vector3(0, 1, 80));
		enemies.maxCountLimit = 3;
		enemies.canSpawn = true;
		Host.Seconds(0.2f);
		// The events switch the waves off at their start; they come back on.
		enemies.canSpawn = true;
		Host.Seconds(40);
		// At progress 11 the cap of 3 is reached within 40 s, and the three enemies are spread
		// among the three wave kinds.
		Assert.Equal(3, enemies.curCount);
		Assert.Equal(3, Count("Enemy(Clone)") + Count("Arrow(Clone)") + Count("Bomb(Clone)"));
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Untagged"))
		{
			// At progress 11 every wave enemy and bomb has 12 hit points.
			if (go.GetComponent<SystemEnemy>() != null) Assert.Equal(12, go.GetComponent<SystemEnemy>().HitPoints);
			if (go.GetComponent<SystemEnemyBomb>() != null) Assert.Equal(12, go.GetComponent<SystemEnemyBomb>().HitPoints);
		}
	}

	[Fact]
	public void BlockersComeOnceWhenResourcesRunOutAndTrapsAndTurretsFromProgressTen()
	{
		EnemyController enemies = World(13, new Vector3(0, 1, 80));
		Host.Seconds(0.2f);
		// At progress 13, three traps and three turrets appear at once, and the traps have 28 hit
		// points.
		Assert.Equal(3, Count("Trap(Clone)"));
		Assert.Equal(3, Count("Turret(Clone)"));
		Assert.Equal(28, GameObject.Find("Trap(Clone)").GetComponent<SystemEnemyTrap>().HitPoints);
		enemies.maxCountLimit = 0;
		enemies.canSpawn = true;
		Host.Seconds(1);
		Assert.Equal(0, Count("Blocker(Clone)"));
		// With resources at 0, one blocker arrives within 10 s with 53 hit points, along with the
		// scream.
		enemies.resourceController.currentResource = 0;
		Host.Seconds(10);
		Assert.Equal(1, Count("Blocker(Clone)"));
		Assert.Equal(53, GameObject.Find("Blocker(Clone)").GetComponent<EnemyBlockerSpawner>().HitPoints);
		Assert.True(Heard("ScreamSound"));

		foreach (int progress in new[] { 9, 15 })
		{
			Restart();
			World(progress, new Vector3(0, 1, 80));
			Host.Seconds(0.2f);
			// Progress 9 and progress 15 each give no traps and no turrets.
			Assert.Equal(0, Count("Trap(Clone)") + Count("Turret(Clone)"));
		}
	}

	[Fact]
	public void SpawnersAndTogglesFollowThePlayer()
	{
		EnemyController enemies = World(10, new Vector3(0, 1, 80));
		EnemySpawner spawner = null;
		Host.Build(() =>
		{
			spawner = Fill(Scenes.Make("Spawner", "Untagged", Vector3.zero).AddComponent<EnemySpawner>());
			// The spawner has one point at z 90 and a cap of 2.
			spawner.spawnPoint = new[] { Scenes.Make("Point", "Untagged", new Vector3(0, 1, 90)) };
			spawner.enemy = Prefab<SystemEnemy>("Spawned").gameObject;
			spawner.maxCount = 2;
		});
		Anomaly anomaly = Put<Anomaly>("Anomaly", new Vector3(0, 1, 20), Vector3.one * 2);
		anomaly.enemySpawner = spawner.gameObject;
		Put<EnemySpawnToggle>("Toggle", new Vector3(0, 1, 30), Vector3.one * 2).enemyController = enemies;
		GameObject player = GameObject.FindWithTag("Player");
		Host.Seconds(0.2f);
		Go(player, new Vector3(0, 1, 20));
		// Entering the anomaly turns the spawner on, and 30 s later it has reached its cap of 2.
		Assert.True(spawner.canSpawn);
		Host.Seconds(30);
		Assert.Equal(2, spawner.curCount);
		Assert.Equal(2, Count("Spawned(Clone)"));
		Go(player, new Vector3(0, 1, 30));
		Host.Frame();
		// After the player moves from the anomaly into the toggle, the spawner is off and the
		// waves are on; leaving the toggle turns the waves off again.
		Assert.False(spawner.canSpawn);
		Assert.True(enemies.canSpawn);
		Go(player, new Vector3(0, 1, 40));
		Assert.False(enemies.canSpawn);
	}

	[Fact]
	public void BlockerSpawnerCountsDownSpawnsOnEntryUnderTheSharedCapAndWaitsForItsBlocker()
	{
		EnemyController enemies = World(10, new Vector3(0, 1, 80));
		// A shared cap of 1 lets only one blocker exist across both spawners.
		enemies.maxCountBlocker = 1;
		EnemyBlockerSpawner first = Put<EnemyBlockerSpawner>("First", new Vector3(0, 1, 20), Vector3.one * 2);
		first.enemy = Prefab<SystemEnemyBlocker>("Wall").gameObject;
		first.timer = 5;
		EnemyBlockerSpawner second = Put<EnemyBlockerSpawner>("Second", new Vector3(0, 1, 40), Vector3.one * 2);
		second.enemy = first.enemy;
		second.timer = 5;
		GameObject player = GameObject.FindWithTag("Player");
		Host.Seconds(4);
		Go(player, new Vector3(0, 1, 20));
		// Entering at 4 s, before the 5-second timer has run out, spawns nothing; entering again
		// at 6 s spawns one wall with 50 hit points, which counts against the shared cap.
		Assert.Equal(0, Count("Wall(Clone)"));
		Go(player, Vector3.up);
		Host.Seconds(2);
		Go(player, new Vector3(0, 1, 20));
		Go(player, Vector3.up);
		Assert.Equal(1, Count("Wall(Clone)"));
		Assert.Equal(50, GameObject.Find("Wall(Clone)").GetComponent<SystemEnemyBlocker>().HitPoints);
		Assert.Equal(1, enemies.curCountBlocker);
		Go(player, new Vector3(0, 1, 40));
		// The second spawner cannot add another wall while the first wall is alive.
		Assert.Equal(1, Count("Wall(Clone)"));
		// The wall is sent damage equal to its 50 hit points; six seconds later, entering the
		// first spawner again leaves no wall.
		GameObject.Find("Wall(Clone)").SendMessage("ApplyDamage", 50f);
		Host.Seconds(6);
		Go(player, Vector3.up);
		Go(player, new Vector3(0, 1, 20));
		Assert.Equal(0, Count("Wall(Clone)"));
	}
}
