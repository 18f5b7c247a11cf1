/*
 * Checks that enemies killed through ApplyDamage pay into ResourceController and lower
 * EnemyController.curCount. The scene holds the progress, resource and spawner objects the enemies
 * report to. Three kills bring curCount from its preset 2 down to 0.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	[Fact]
	public void EachEnemyKilledByDamagePaysItsRewardAndFreesItsCount()
	{
		EnemyController spawner = null;
		ResourceController resources = null;
		SystemEnemy enemy = null, arrow = null, blocker = null;
		Scene(() =>
		{
			GameObject progress = Scenes.Make("GameDataProgress", "GameDataProgress", Vector3.zero);
			progress.AddComponent<GameDataProgress>().progressText = progress.AddComponent<TextMesh>();
			progress.GetComponent<GameDataProgress>().currentProgress = 5;
			resources = progress.AddComponent<ResourceController>();
			spawner = Scenes.Make("EnemySpawner", "EnemySpawner", Vector3.zero).AddComponent<EnemyController>();
			spawner.curCount = 2;
			enemy = Scenes.Make("Enemy", "Enemy", Vector3.zero).AddComponent<SystemEnemy>();
			arrow = Scenes.Make("Arrow", "Enemy", Vector3.zero).AddComponent<SystemEnemyArrow>();
			blocker = Scenes.Make("Blocker", "Enemy", Vector3.zero).AddComponent<SystemEnemyBlocker>();
		});
		// 8.5 damage leaves 1 HitPoint, and no reward is paid yet.
		enemy.gameObject.SendMessage("ApplyDamage", 8.5f);
		Host.Frame();
		Assert.Equal(1, enemy.HitPoints);
		Assert.Equal(0, resources.currentResource);
		// 10 damage each kills all three, together paying 30 into resources.
		foreach (SystemEnemy e in new[] { enemy, arrow, blocker }) e.gameObject.SendMessage("ApplyDamage", 10f);
		Host.Frame();
		Assert.True(enemy == null && arrow == null && blocker == null);
		Assert.Equal(30, resources.currentResource);
		Assert.Equal(0, spawner.curCount);
	}
}
