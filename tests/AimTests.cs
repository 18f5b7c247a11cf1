/*
 * Drives the weapon aim, weapon clipping and sway, crosshair and flashlight behaviours through the
 * Host's simulated input, frames and seconds. Each test builds its objects inside Scene, then
 * checks camera field of view, weapon offsets and angles, what is drawn on screen and which sounds
 * were recorded.
 */
using UnityEngine;
using Xunit;

public class AimTests : GameTest
{
	[Fact]
	public void AimNarrowsTheViewAndMovesTheWeaponThenReturns()
	{
		WeaponAim aim = null;
		Scene(() =>
		{
			aim = Fill(Scenes.Make("Aim", "Untagged", Vector3.zero).AddComponent<WeaponAim>());
			aim.PlayerCamera = aim.gameObject.AddComponent<Camera>();
			aim.weaponModel = Scenes.Make("Model", "Untagged", Vector3.zero, aim.transform);
			aim.AimPosition = new Vector3(0, -0.1f, 0.3f);
		});
		Host.Hold("Aim");
		Host.Seconds(2);
		Assert.True(aim.Aiming);
		// Two seconds of holding Aim take the camera from its default 60 to 40 degrees and the
		// model's local z to AimPosition.z, 0.3.
		Assert.Equal(40, aim.PlayerCamera.fieldOfView, 1);
		Assert.Equal(0.3f, aim.weaponModel.transform.localPosition.z, 2);
		Host.Release("Aim");
		Host.Seconds(2);
		Assert.Equal(60, aim.PlayerCamera.fieldOfView, 1);
		Assert.Equal(0, aim.weaponModel.transform.localPosition.z, 2);
		// With input turned off, holding Aim again must leave aiming off.
		aim.canInput = false;
		Host.Hold("Aim");
		Host.Seconds(1);
		Assert.False(aim.Aiming);
	}

	[Fact]
	public void WeaponPullsBackNearAWallAndSwaysWithTheMouseWithinItsLimits()
	{
		WeaponClipping clipping = null;
		DelayWeapon sway = null;
		Scene(() =>
		{
			clipping = Fill(Scenes.Make("Clipping", "Untagged", Vector3.up).AddComponent<WeaponClipping>());
			clipping.weapon = Scenes.Make("Model", "Untagged", Vector3.up, clipping.transform);
			// The player's own collider, which the ray starts inside and does not hit.
			Scenes.Box<BoxCollider>("Body", Vector3.up, Vector3.one, false);
			sway = Scenes.Make("Sway", "Untagged", Vector3.zero).AddComponent<DelayWeapon>();
			sway.InputMouseXMinLimit = -5;
			sway.InputMouseXMaxLimit = 5;
		});
		// The wall's box spans z 0.35 to 0.85 at height 1, so a ray from (0, 1, 0) along +z meets
		// it 0.35 away, while the Body box the ray starts inside is not hit.
		Host.Build(() => Scenes.Box<BoxCollider>("Wall", new Vector3(0, 1, 0.6f), Vector3.one * 0.5f, false));
		Host.SetAxis("Mouse X", 1);
		Host.Seconds(3);
		Assert.Equal(-0.1f, clipping.weapon.transform.localPosition.z, 3);
		Assert.Equal(5, sway.InputMouseX);
		// The axis stays at 1, yet InputMouseX stops at its limit of 5, so the sway settles near 5
		// degrees.
		Assert.InRange(sway.transform.localEulerAngles.y, 4.9f, 6.01f);
		Object.Destroy(GameObject.Find("Wall"));
		Host.SetAxis("Mouse X", -1);
		Host.Seconds(3);
		Assert.Equal(0, clipping.weapon.transform.localPosition.z, 3);
		// Euler angles come back in 0 to 360, so a turn of -5 degrees reads as about 355.
		Assert.InRange(sway.transform.localEulerAngles.y, 353.99f, 355.1f);
	}

	[Fact]
	public void CrosshairIsDrawnScaledAndCenteredOnlyWhenShown()
	{
		UICrosshair crosshair = null;
		Scene(() => crosshair = Fill(Scenes.Make("Crosshair", "Untagged", Vector3.zero).AddComponent<UICrosshair>()));
		Host.Frame();
		Rect rect = Host.Screen.Find(d => d.text == "crosshair").rect;
		// The crosshair texture has the stub's default width of 64, so the width 64 * 19 is 1216
		// and centring it on a 1920-wide screen puts x at (1920 - 1216) / 2 = 352.
		Assert.Equal(64 * 19, rect.width);
		Assert.Equal((1920 - 64 * 19) / 2f, rect.x);
		crosshair.canShow = false;
		Host.Frame();
		Assert.Empty(Host.Screen);
	}

	[Fact]
	public void FlashlightTogglesWithItsSoundsAtMostOncePerRate()
	{
		SystemFlashlight flashlight = null;
		Scene(() =>
		{
			flashlight = Fill(Scenes.Make("Flashlight", "Untagged", Vector3.zero).AddComponent<SystemFlashlight>());
			flashlight.flashlight = flashlight.gameObject.AddComponent<Light>();
			flashlight.flashlight.enabled = false;
		});
		// The second press comes one frame after the first and must leave the light on; only after
		// another 0.2 s does a press turn it off.
		Host.Seconds(0.2f);
		Host.Press("Flashlight");
		Host.Frame();
		Assert.True(flashlight.flashlight.enabled);
		Assert.True(Heard("OnSound"));
		Host.Press("Flashlight");
		Host.Frame();
		Assert.True(flashlight.flashlight.enabled);
		Host.Seconds(0.2f);
		Host.Press("Flashlight");
		Host.Frame();
		Assert.False(flashlight.flashlight.enabled);
		Assert.True(Heard("OffSound"));
	}
}
