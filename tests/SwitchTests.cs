/*
 * Checks switches driven by triggers: car lights toggled by Use, the get-in transfer on entry or
 * on Use, objects set active by a trigger, and crater objects shown only while the player is
 * inside.
 */
using UnityEngine;
using Xunit;

public class SwitchTests : GameTest
{
	[Fact]
	public void CarLightsToggleByUseOnlyInsideTheirTrigger()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		CarLightController car = Put<CarLightController>("Car", new Vector3(0, 1, 10), Vector3.one * 2);
		car.lights = Scenes.Make("Lights", "Untagged", Vector3.zero, car.transform);
		// Use pressed outside the trigger leaves the lights off.
		Host.Press("Use");
		Host.Frames(2);
		Assert.False(car.lights.activeSelf);
		Go(player, new Vector3(0, 1, 10));
		Host.Press("Use");
		Host.Frames(2);
		Assert.True(car.lights.activeSelf);
		Host.Press("Use");
		Host.Frames(2);
		Assert.False(car.lights.activeSelf);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void GetInMovesThePlayerOnEntryOrOnUse(bool needUse)
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		GetInTransfer getIn = Put<GetInTransfer>("GetIn", new Vector3(0, 1, 10), Vector3.one * 2);
		getIn.needUse = needUse;
		getIn.GetIn.position = new Vector3(30, 1, 30);
		Go(player, new Vector3(0, 1, 10));
		Host.Seconds(0.6f);
		// Without needUse the player is moved to x 30 within 0.6 s of entering; with needUse the
		// player stays at x 0 until Use is pressed.
		Assert.Equal(needUse ? 0 : 30, player.transform.position.x, 2);
		if (!needUse) return;
		Assert.Contains("PRESS E TO GET IN", ScreenText());
		Host.Press("Use");
		Host.Seconds(0.6f);
		Assert.Equal(30, player.transform.position.x, 2);
		// After the transfer, the camera's local height is 0.8.
		Assert.Equal(0.8f, GameObject.FindWithTag("MainCamera").transform.localPosition.y, 3);
	}

	[Fact]
	public void TriggersSetObjectsActiveAndCratersShowWhileInside()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		GameObject[] targets = { Scenes.Make("A", "Untagged", Vector3.zero), Scenes.Make("B", "Untagged", Vector3.zero) };
		TriggerSetActive setActive = Put<TriggerSetActive>("Switch", new Vector3(0, 1, 10), Vector3.one * 2);
		setActive.@object = targets;
		// With activate false, entering turns both targets off, and they stay off after the player
		// leaves.
		setActive.activate = false;
		TriggerCrater crater = Put<TriggerCrater>("Crater", new Vector3(0, 1, 20), Vector3.one * 2);
		GameObject hidden = Scenes.Make("Hidden", "Untagged", Vector3.zero);
		hidden.SetActive(false);
		crater.@object = new[] { hidden };
		Go(player, new Vector3(0, 1, 10));
		Assert.False(targets[0].activeSelf || targets[1].activeSelf);
		// The crater's hidden object is shown while the player is inside and hidden again once the
		// player leaves.
		Go(player, new Vector3(0, 1, 20));
		Assert.False(targets[0].activeSelf);
		Assert.True(hidden.activeSelf);
		Go(player, new Vector3(0, 1, 0));
		Assert.False(hidden.activeSelf);
	}
}
