/*
 * Tests the shared behaviour of five weapon components against a 1000-hit-point box target placed
 * ten units in front. Gun builds that scene and returns the weapon as dynamic, so tests reach its
 * members by name. FiresHitsReloadsAndBlinks runs the common firing, reload, bar and blink checks,
 * and each Fact then adds checks for its own weapon.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class WeaponTests : GameTest
{
	static SystemEnemy Target(Vector3 position)
	{
		SystemEnemy enemy = Scenes.Box<SystemEnemy>("Target", position, Vector3.one * 4, false);
		enemy.tag = "Enemy";
		enemy.HitPoints = 1000;
		return enemy;
	}

	/// <summary>
	/// Both objects are created inside one Scene callback, so the target already exists when the
	/// gun is set up by Fill.
	/// </summary>
	static dynamic Gun<T>(out SystemEnemy target) where T : MonoBehaviour
	{
		SystemEnemy enemy = null;
		T gun = null;
		Scene(() =>
		{
			enemy = Target(new Vector3(0, 1, 10));
			gun = Fill(Scenes.Make("Gun", "Untagged", Vector3.up).AddComponent<T>());
		});
		target = enemy;
		return gun;
	}

	/// <summary>
	/// AmmoMode is set by reflection from the enum member's name, so one helper serves every weapon
	/// type.
	/// </summary>
	static void Mode(object gun, string mode)
	{
		FieldInfo f = gun.GetType().GetField("AmmoMode");
		f.SetValue(gun, Enum.Parse(f.FieldType, mode));
	}

	/// <summary>
	/// Counts every FireSound clip heard so far, so callers compare against an earlier count
	/// instead of zero.
	/// </summary>
	static int Shots() { return Host.Heard.FindAll(h => h.clip == "FireSound").Count; }

	/// <summary>What every firearm does: single and automatic fire, the bars, both reloads, the
	/// low-ammo blink, dry fire and the automatic reload.</summary>
	static void FiresHitsReloadsAndBlinks(dynamic gun, SystemEnemy target, int damagePerShot)
	{
		// Bullets is a non-public field holding the full clip size that the later ammo checks
		// compare against.
		int bullets = (int)((object)gun).GetType().GetField("Bullets", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gun);
		int rounds = gun.Rounds;
		Mode(gun, "Clips");
		gun.SingleModeFire = true;
		Host.Press("Fire");
		Host.Frames(2);
		Assert.Equal(bullets - 1, gun.Ammo);
		Assert.Equal(1000 - damagePerShot, target.HitPoints);
		Assert.Same(gun.RoundsTexture[10], gun.RoundsMaterial.mainTexture);
		int band = 10;
		// Picks the smallest k from 0 to 9 with ammo at or below k tenths of a clip, or 10 if
		// none. For example, with 8 bullets the 7 remaining fail k=8 (6) but pass k=9 (7), giving
		// band 9.
		for (int k = 9; k >= 0; k--) if (bullets - 1 <= bullets * k * 10 / 100) band = k;
		Assert.Same(gun.AmmoTexture[band], gun.AmmoMaterial.mainTexture);

		gun.SingleModeFire = false;
		gun.AutomaticModeFire = true;
		Host.Hold("Fire");
		Host.Seconds(0.3f);
		Host.Release("Fire");
		Assert.InRange(bullets - 1 - gun.Ammo, 2, Math.Min(4, bullets - 1));
		// The one extra shot is the single-fire shot from earlier.
		Assert.Equal(1 + bullets - 1 - gun.Ammo, Shots());
		gun.AutomaticModeFire = false;

		Host.Press("Reload");
		Host.Seconds(gun.ReloadTime + 0.1f);
		Assert.Equal(bullets, gun.Ammo);
		Assert.Equal(rounds - 1, gun.Rounds);

		// In Bullets mode the reserve is counted in bullets: 1 in the gun plus 2 reserve gives 3,
		// leaving 0.
		Mode(gun, "Bullets");
		gun.Ammo = 1;
		gun.Rounds = 2;
		Host.Press("Reload");
		Host.Seconds(gun.ReloadTime + 0.1f);
		Assert.Equal(3, gun.Ammo);
		Assert.Equal(0, gun.Rounds);

		gun.Ammo = bullets * 30 / 100;
		Host.Frame();
		Color yellow = gun.AmmoMaterial.color;
		Assert.True(yellow.r == 1 && yellow.g == 1 && yellow.b == 0);
		gun.Ammo = bullets * 10 / 100;
		Host.Seconds(0.05f);
		Assert.Equal(0, gun.AmmoMaterial.color.g);
		Assert.NotEqual(yellow.a, gun.AmmoMaterial.color.a);

		// The reserve is empty here, so firing dry must play no sound and start no reload.
		gun.Ammo = 0;
		int shots = Shots();
		Host.Press("Fire");
		Host.Seconds(gun.ReloadTime + 0.1f);
		Assert.Equal(shots, Shots());
		Assert.Equal(0, gun.Ammo);
		Assert.False(gun.Reloading);

		// In Clips mode with clips in reserve, firing an empty gun starts a reload rather than a
		// shot.
		Mode(gun, "Clips");
		gun.Rounds = 3;
		gun.SingleModeFire = true;
		Host.Press("Fire");
		Host.Frame();
		Assert.True(gun.Reloading);
		Host.Seconds(gun.ReloadTime + 0.1f);
		Assert.Equal(bullets, gun.Ammo);
		Assert.Equal(2, gun.Rounds);
		Assert.Equal(shots, Shots());

		// Frames longer than FireRate with one round left: one shot, then the automatic reload.
		gun.Ammo = 1;
		int hitPoints = target.HitPoints;
		gun.SingleModeFire = false;
		gun.AutomaticModeFire = true;
		// A 0.25 second frame is longer than the fire interval, yet only one bullet remains, so
		// the gun fires once.
		Host.frameTime = 0.25f;
		Host.Hold("Fire");
		Host.Frames(2);
		Host.Release("Fire");
		Host.frameTime = 0.02f;
		Assert.Equal(shots + 1, Shots());
		Assert.Equal(hitPoints - damagePerShot, target.HitPoints);
		Host.Seconds(gun.ReloadTime + 0.1f);
		Assert.Equal(bullets, gun.Ammo);
	}

	[Fact]
	public void Weapon1()
	{
		SystemEnemy target;
		dynamic gun = Gun<SystemWeapon1>(out target);
		FiresHitsReloadsAndBlinks(gun, target, 5);
		Assert.True(target.transform.childCount > 0);
		// After the shared checks the clip is full at 25, so an unchanged count shows a deselected
		// gun does not fire.
		gun.Selected = false;
		Host.Press("Fire");
		Host.Frames(2);
		Assert.Equal(25, gun.Ammo);
	}

	[Fact]
	public void Weapon2FiresFivePelletsAndReloadsInTwoHalves()
	{
		SystemEnemy target;
		dynamic gun = Gun<SystemWeapon2>(out target);
		FiresHitsReloadsAndBlinks(gun, target, 25);
		Assert.Contains("ReloadStart", gun.WeaponObjectAnimation.animation.played);
		Assert.Contains("ReloadEnd", gun.WeaponObjectAnimation.animation.played);
	}

	[Fact]
	public void Weapon3ShootsThroughEveryTargetOnItsLine()
	{
		SystemEnemy target;
		dynamic gun = Gun<SystemWeapon3>(out target);
		SystemEnemy behind = null;
		// A second target sits ten units behind the first on the same line of fire.
		Host.Build(() => behind = Target(new Vector3(0, 1, 20)));
		FiresHitsReloadsAndBlinks(gun, target, 5);
		// Equal hit points show the shots passed through the first target and did the same damage
		// to the second.
		Assert.Equal(target.HitPoints, behind.HitPoints);
	}

	[Fact]
	public void Weapon4()
	{
		SystemEnemy target;
		FiresHitsReloadsAndBlinks(Gun<SystemWeapon4>(out target), target, 5);
	}

	[Fact]
	public void Weapon5()
	{
		SystemEnemy target;
		FiresHitsReloadsAndBlinks(Gun<SystemWeapon5>(out target), target, 5);
	}
}
