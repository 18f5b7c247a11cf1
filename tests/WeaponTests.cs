using UnityEngine;
using Xunit;

public class WeaponTests : GameTest
{
	static SystemEnemy Target(Vector3 position)
	{
		SystemEnemy enemy = Scenes.Box<SystemEnemy>("Target", position, Vector3.one, false);
		enemy.tag = "Enemy";
		return enemy;
	}

	[Fact]
	public void Weapon1HitsAnEnemyByRayAndSendsItDamage()
	{
		SystemEnemy enemy = null;
		SystemWeapon1 weapon = null;
		Scene(() =>
		{
			enemy = Target(new Vector3(0, 1, 10));
			weapon = Fill(Scenes.Make("Weapon", "Untagged", new Vector3(0, 1, 0)).AddComponent<SystemWeapon1>());
			weapon.SingleModeFire = true;
		});
		Host.Press("Fire");
		Host.Frames(2);
		Assert.Equal(5, enemy.HitPoints);
		Assert.Equal(24, weapon.Ammo);
		Assert.Equal(1, enemy.transform.childCount);
		Assert.True(Heard("FireSound"));
	}
}
