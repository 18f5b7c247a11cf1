/*
 * Checks enemy kinds in the world WaveTests.World builds: the chasing bomb, the trap, the turret,
 * the enemy bomb and the waypoint. Each test creates the enemy and advances time. It then reads
 * position, hit points, heard sounds, dead-model clones and the resource total paid on death.
 */
using UnityEngine;
using Xunit;

public class EnemyKindTests : GameTest
{
	[Fact]
	public void BombChasesThePlayerAndExplodesOnContactPayingItsReward()
	{
		// curCount 1 counts this bomb, so its death is expected to bring the count to 0.
		EnemyController enemies = WaveTests.World(11, new Vector3(0, 1, 20));
		enemies.curCount = 1;
		SystemEnemyBomb bomb = null;
		Host.Build(() => bomb = ((GameObject)Object.Instantiate(enemies.enemyBomb, new Vector3(0, 1, 20), Quaternion.identity)).GetComponent<SystemEnemyBomb>());
		// After 1 s the bomb has moved from z 20 toward the player, to between 15 and 19.5. Within
		// 5 more seconds it explodes, leaving deadModel and enemyBomb clones and a resource total
		// of 110.
		Host.Seconds(1);
		Assert.InRange(bomb.transform.position.z, 15, 19.5f);
		Host.Seconds(5);
		Assert.True(bomb == null);
		Assert.NotNull(GameObject.Find("deadModel(Clone)"));
		Assert.NotNull(GameObject.Find("enemyBomb(Clone)"));
		Assert.Equal(110, enemies.resourceController.currentResource);
		Assert.Equal(0, enemies.curCount);
	}

	[Fact]
	public void TrapStretchesItsTongueShootsWhileThePlayerIsNearAndPausesWhenHit()
	{
		WaveTests.World(10, Vector3.zero);
		SystemEnemyTrap trap = null;
		Host.Build(() =>
		{
			trap = Prefab<SystemEnemyTrap>("Trap");
			trap.enemyTrapTrigger = trap.gameObject.AddComponent<EnemyTrapTrigger>();
			trap.bullet.AddComponent<EnemyBullet>();
			// The prefab gets its trigger and bullet script before it is instantiated, so the
			// instance carries them. Its box is widened to 6 so the player at z 20 falls inside.
			trap = ((GameObject)Object.Instantiate(trap.gameObject, new Vector3(0, 4.6f, 20), Quaternion.identity)).GetComponent<SystemEnemyTrap>();
			trap.GetComponent<BoxCollider>().isTrigger = true;
			trap.GetComponent<BoxCollider>().size = Vector3.one * 6;
		});
		Host.Frame();
		// One frame after spawning at y 4.6, the tongue's scale y is 5.
		Assert.Equal(5, trap.tongue.localScale.y);
		Host.Seconds(3);
		Assert.False(Heard("fireSound"));
		// The trap stays silent while the player is away. Under the trap it fires once, with
		// bullet Damage 10.
		Go(GameObject.FindWithTag("Player"), new Vector3(0, 1, 20));
		Host.Frame();
		Assert.Single(Host.Heard, h => h.clip == "fireSound");
		Assert.Equal(10, GameObject.Find("bullet(Clone)").GetComponent<EnemyBullet>().Damage);
		Host.Seconds(1.5f);
		// 20 damage pauses the trap. 3.8 s after the first shot there is still one shot, and the
		// second has come 0.3 s later.
		trap.gameObject.SendMessage("ApplyDamage", 20f);
		Host.Seconds(2.3f);
		Assert.Single(Host.Heard, h => h.clip == "fireSound");
		Host.Seconds(0.3f);
		Assert.Equal(2, Host.Heard.FindAll(h => h.clip == "fireSound").Count);
		// 5 more damage kills the trap, and the resource total reads 110.
		trap.gameObject.SendMessage("ApplyDamage", 5f);
		Host.Frame();
		Assert.True(trap == null);
		Assert.Equal(110, GameObject.FindWithTag("GameDataProgress").GetComponent<ResourceController>().currentResource);
	}

	[Fact]
	public void TurretFiresABurstOnlyWhenItSeesThePlayer()
	{
		WaveTests.World(10, Vector3.zero);
		SystemEnemyTurret turret = null;
		GameObject cover = null;
		Host.Build(() =>
		{
			turret = Fill(Scenes.Make("Turret", "Untagged", new Vector3(0, 1, 8)).AddComponent<SystemEnemyTurret>());
			turret.bullet.AddComponent<EnemyBullet>();
			cover = Scenes.Box<BoxCollider>("Cover", new Vector3(0, 1, 4), new Vector3(3, 3, 0.5f), false).gameObject;
		});
		// With cover between them, 8 s pass with no sound and the turret turns to yaw 180.
		Host.Seconds(8);
		Assert.Empty(Host.Heard);
		Assert.Equal(180, turret.transform.eulerAngles.y, 0);
		// With the cover gone the turret fires. 1 damage leaves 9 HitPoints, 1 to 3 shots are
		// heard in the first 2.1 s, and 16 to 18 more over the next 6 s.
		Object.Destroy(cover);
		Host.Seconds(0.9f);
		turret.SendMessage("ApplyDamage", 1f);
		Host.Seconds(2.1f);
		Assert.Equal(9, turret.HitPoints);
		Assert.InRange(Host.Heard.FindAll(h => h.clip == "fireSound").Count, 1, 3);
		int before = Host.Heard.FindAll(h => h.clip == "fireSound").Count;
		Host.Seconds(6);
		Assert.InRange(Host.Heard.FindAll(h => h.clip == "fireSound").Count - before, 16, 18);
		// 9.5 more damage kills the turret, leaving deadModel and a resource total of 110.
		turret.SendMessage("ApplyDamage", 9.5f);
		Host.Frame();
		Assert.True(turret == null);
		Assert.NotNull(GameObject.Find("deadModel(Clone)"));
		Assert.Equal(110, GameObject.FindWithTag("GameDataProgress").GetComponent<ResourceController>().currentResource);
	}

	/// <summary>A bomb on a layer of its own that its blast leaves out, as bombs are set up.</summary>
	static EnemyBomb Bomb(string name, Vector3 position)
	{
		EnemyBomb bomb = Put<EnemyBomb>(name, position, Vector3.one * 0.5f, false);
		bomb.gameObject.layer = 8;
		// ~(1 << 8) sets every layer bit but 8, the layer the bomb was just put on.
		bomb.Layer = ~(1 << 8);
		return bomb;
	}

	[Fact]
	public void EnemyBombBlastsByTimerCollisionAndDamageHurtingThePlayerInRange()
	{
		WaveTests.World(10, Vector3.zero);
		GameObject player = GameObject.FindWithTag("Player");
		HealthController health = player.GetComponent<HealthController>();
		// By timer: nothing happens by 9.9 s, and the blast by 10.1 s takes 25 from the player 5 m
		// away.
		EnemyBomb timed = Bomb("Timed", new Vector3(0, 1, 5));
		timed.Effect.name = "Blast";
		Host.Seconds(9.9f);
		Assert.Equal(100, health.HitPoints);
		Host.Seconds(0.2f);
		Assert.Equal(75, health.HitPoints);
		Assert.NotNull(GameObject.Find("Blast(Clone)"));

		// Dropped from y 3 at z 30, the bomb blasts on collision within 1 s. The player is out of
		// range and stays at 75.
		EnemyBomb falling = Bomb("Falling", new Vector3(0, 3, 30));
		falling.gameObject.AddComponent<Rigidbody>();
		Host.Seconds(1);
		Assert.True(falling == null);
		Assert.Equal(75, health.HitPoints);

		// Two 0.5 damage hits: the first leaves the bomb in place and the second sets it off, and
		// the player 3 m away takes 25 more.
		EnemyBomb shot = Bomb("Shot", new Vector3(0, 1, 3));
		shot.SendMessage("ApplyDamage", 0.5f);
		Host.Frame();
		Assert.True(shot != null);
		shot.SendMessage("ApplyDamage", 0.5f);
		Host.Frame();
		Assert.True(shot == null);
		Assert.Equal(50, health.HitPoints);
	}

	[Fact]
	public void WaypointGoesWithItsEnemy()
	{
		WaveTests.World(10, Vector3.zero);
		SystemEnemyWaypoint waypoint = null;
		SystemEnemy enemy = null;
		Host.Build(() =>
		{
			enemy = Scenes.Make("Walker", "Enemy", Vector3.zero).AddComponent<SystemEnemy>();
			waypoint = Scenes.Make("Waypoint", "Untagged", Vector3.one).AddComponent<SystemEnemyWaypoint>();
			waypoint.AIObject = enemy.transform;
			waypoint.AIScriptControl = enemy;
		});
		// The waypoint is active while its enemy lives and removes itself within three frames of
		// the enemy being destroyed.
		Host.Frame();
		Assert.True(waypoint.ActivePoint);
		Object.Destroy(enemy.gameObject);
		Host.Frames(3);
		Assert.False(waypoint.ActivePoint);
		Assert.True(waypoint == null);
	}
}
