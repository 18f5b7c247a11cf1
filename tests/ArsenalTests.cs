/*
 * Drives the weapon, melee and rake-pickup components with simulated input and checks selection
 * timing, hit damage, rake wear and repair. Weapons builds one WeaponController scene with its aim
 * and sub-weapons filled in before any test frame runs. Each test then advances Host time with
 * Seconds, Frame and Press and reads the controller's fields and the enemy's HitPoints. Repairable
 * records the damage messages that melee sends to car and panel targets.
 */
using UnityEngine;
using Xunit;

public class ArsenalTests : GameTest
{
	/// <summary>
	/// Subtracts each PlayerCarApplyDamage or PlayerPanelApplyDamage amount from repaired, so a
	/// negative amount raises it. The last test expects 20 after two heals with HealMelee 10, which
	/// means each heal arrives as -10.
	/// </summary>
	class Repairable : MonoBehaviour
	{
		public int repaired;
		void PlayerCarApplyDamage(int damage) { repaired -= damage; }
		void PlayerPanelApplyDamage(int damage) { repaired -= damage; }
	}

	/// <summary>
	/// Builds everything inside one Scene call so all parts exist before the first frame. rake sets
	/// whether the rake starts owned, and parent puts the controller under another transform, as
	/// the pickup test does with the player. Weapon 1 is owned, and systemWeapon1 and systemWeapon3
	/// start unselected, so the melee weapon is the one drawn after 0.3 s.
	/// </summary>
	static WeaponController Weapons(bool rake, Transform parent = null)
	{
		WeaponController weapons = null;
		Scene(() =>
		{
			weapons = Fill(Scenes.Make("Weapons", "Untagged", Vector3.up, parent).AddComponent<WeaponController>());
			weapons.weapon1Has = true;
			weapons.weapon0RakeHas = rake;
			weapons.weaponAim = Fill(Scenes.Make("Aim", "Untagged", Vector3.up).AddComponent<WeaponAim>());
			weapons.weaponAim.PlayerCamera = weapons.gameObject.AddComponent<Camera>();
			weapons.systemWeapon0 = Fill(Scenes.Make("Melee", "Untagged", Vector3.up).AddComponent<SystemWeapon0>());
			weapons.systemWeapon0.weaponController = weapons;
			weapons.systemWeapon1 = Fill(Scenes.Make("W1", "Untagged", Vector3.up).AddComponent<SystemWeapon1>());
			weapons.systemWeapon2 = Fill(Scenes.Make("W2", "Untagged", Vector3.up).AddComponent<SystemWeapon2>());
			weapons.systemWeapon3 = Fill(Scenes.Make("W3", "Untagged", Vector3.up).AddComponent<SystemWeapon3>());
			weapons.systemWeapon1.Selected = weapons.systemWeapon3.Selected = false;
		});
		return weapons;
	}

	[Fact]
	public void NumberKeysAndWheelDrawOnlyOwnedWeaponsAfterTheHideAndDrawTimes()
	{
		WeaponController weapons = Weapons(false);
		Host.Seconds(0.3f);
		Assert.True(weapons.systemWeapon0.Selected);
		// SelectWeapon1 starts a hide: two frames later nothing is selected, the models and
		// selector show, and the materials are mid-fade (alpha 0.1 for the incoming weapon, 0.01
		// for the outgoing). After 0.3 s weapon 1 is drawn and the fist model and selector are
		// hidden.
		Host.Press("SelectWeapon1");
		Host.Frames(2);
		Assert.False(weapons.systemWeapon0.Selected || weapons.systemWeapon1.Selected);
		Assert.True(weapons.weapon1Model.activeSelf && weapons.weapon0FistModel.activeSelf && weapons.selector.activeSelf);
		Assert.Equal(0.1f, weapons.wpn1Mat.color.a);
		Assert.Equal(0.01f, weapons.wpn0Mat.color.a);
		Host.Seconds(0.3f);
		Assert.True(weapons.systemWeapon1.Selected);
		Assert.False(weapons.weapon0FistModel.activeSelf || weapons.selector.activeSelf);

		// Weapons sets no ownership for weapon 2, and its key is expected to leave weapon 1
		// selected.
		Host.Press("SelectWeapon2");
		Host.Seconds(0.6f);
		Assert.True(weapons.systemWeapon1.Selected);
		// One wheel step of -1 from weapon 1 moves weapon_id to 2 and starts its fade. Weapon 1 is
		// still selected 0.6 s later, so the unowned weapon is highlighted but not drawn.
		Host.SetAxis("ChangeWeapon", -1);
		Host.Frame();
		Host.SetAxis("ChangeWeapon", 0);
		Assert.Equal(2, weapons.weapon_id);
		Assert.Equal(0.1f, weapons.wpn2Mat.color.a);
		Host.Seconds(0.6f);
		Assert.True(weapons.systemWeapon1.Selected);
		// Holding +1 for 0.6 s ends on weapon_id 0, and 0.3 s later melee is drawn in place of
		// weapon 1.
		Host.SetAxis("ChangeWeapon", 1);
		Host.Seconds(0.6f);
		Host.SetAxis("ChangeWeapon", 0);
		Assert.Equal(0, weapons.weapon_id);
		Host.Seconds(0.3f);
		Assert.True(weapons.systemWeapon0.Selected && !weapons.systemWeapon1.Selected);
	}

	[Fact]
	public void FistHitsAndMissesAndTheWornRakeFallsBackToFists()
	{
		WeaponController weapons = Weapons(true);
		SystemEnemy enemy = null;
		Host.Build(() => { enemy = Scenes.Box<SystemEnemy>("Enemy", new Vector3(0, 1, 2.5f), Vector3.one, false); enemy.tag = "Enemy"; enemy.HitPoints = 200; });
		Host.Seconds(0.5f);
		// With two rake uses left, the first hit takes 50 (200 to 150). The second wears the rake
		// out, which clears weapon0RakeHas and swaps to the fist model.
		weapons.systemWeapon0.meleeRakeCount = 2;
		Host.Press("Fire");
		Host.Frame();
		Assert.Equal(150, enemy.HitPoints);
		Assert.Equal(1, enemy.transform.childCount);
		Host.Seconds(0.8f);
		Host.Press("Fire");
		Host.Seconds(0.6f);
		Assert.Equal(100, enemy.HitPoints);
		Assert.Equal(3, enemy.transform.childCount);
		Assert.False(weapons.weapon0RakeHas);
		Assert.True(weapons.weapon0FistModel.activeSelf && !weapons.weapon0RakeModel.activeSelf);

		// With fists, the enemy centred at z 2.5 is out of reach and only the miss sound plays.
		// Moving its centre to z 1.9 brings it in reach, and a fist hit takes 25 (100 to 75).
		Host.Seconds(0.8f);
		Host.Press("Fire");
		Host.Frame();
		Assert.Equal(100, enemy.HitPoints);
		Assert.True(Heard("MeleeMissSound"));
		enemy.transform.position = new Vector3(0, 1, 1.9f);
		Host.Seconds(0.8f);
		Host.Press("Fire");
		Host.Frame();
		Assert.Equal(75, enemy.HitPoints);
	}

	[Fact]
	public void RakePickupIsTakenWithUseOnlyInsideItsTrigger()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		WeaponController weapons = Weapons(false, player.transform);
		Host.Build(() =>
		{
			Scenes.Make("PickupSpawnPoint", "PickupSpawnPoint", new Vector3(0, 1, 10));
			PickupController pickups = Scenes.Make("PickupController", "Untagged", Vector3.zero).AddComponent<PickupController>();
			pickups.rakePickup = Prefab<PickupRake>("RakePickup").gameObject;
			pickups.rakePickup.collider.isTrigger = true;
		});
		Host.Seconds(0.3f);
		// The reference is taken before the player moves and becomes null once the pickup is
		// destroyed.
		GameObject rake = GameObject.Find("RakePickup(Clone)");
		// Use at the origin, 10 m from the spawn point, leaves the pickup and the rake untaken.
		Host.Press("Use");
		Host.Seconds(0.6f);
		Assert.True(rake != null && !weapons.weapon0RakeHas);

		// Inside the trigger, Use takes the rake, selects melee and shows the rake model instead
		// of the fist.
		Go(player, new Vector3(0, 1, 10));
		Host.Press("Use");
		Host.Seconds(0.6f);
		Assert.True(rake == null);
		Assert.True(weapons.weapon0RakeHas && weapons.systemWeapon0.Selected);
		Assert.True(weapons.weapon0RakeModel.activeSelf && !weapons.weapon0FistModel.activeSelf);
	}

	[Fact]
	public void MeleeHitsEnemiesAndRepairsCarsAndPanels()
	{
		SystemMelee melee = null;
		SystemEnemy enemy = null;
		Repairable car = null;
		Scene(() =>
		{
			melee = Fill(Scenes.Make("Melee", "Untagged", Vector3.up).AddComponent<SystemMelee>());
			melee.DamageMelee = 30;
			melee.HealMelee = 10;
			enemy = Scenes.Box<SystemEnemy>("Enemy", new Vector3(0, 1, 2), Vector3.one, false);
			enemy.tag = "Enemy";
		});
		enemy.HitPoints = 100;
		Host.Seconds(0.6f);
		Host.Press("Fire");
		Host.Frame();
		// A DamageMelee of 30 takes the enemy from 100 to 70.
		Assert.Equal(70, enemy.HitPoints);
		Object.Destroy(enemy.gameObject);
		// The same box is re-tagged between the two Aim presses so one heal goes through each
		// message. Repaired at 20 and two heal sounds show that each target got HealMelee.
		Host.Build(() => { car = Scenes.Box<Repairable>("Car", new Vector3(0, 1, 2), Vector3.one, false); car.tag = "PlayerCar"; });
		Host.Seconds(1);
		Host.Press("Aim");
		Host.Frame();
		car.tag = "PlayerPanel";
		Host.Seconds(1);
		Host.Press("Aim");
		Host.Frame();
		Assert.Equal(20, car.repaired);
		Assert.Equal(2, Host.Heard.FindAll(h => h.clip == "MeleeHealSound").Count);
	}
}
