/*
 * Tests doors. DoorTests loads built scene 2 and walks the player into a door's trigger, while
 * DoorOtherTests builds scenes by hand for external triggers, the hermetic door and the door that
 * opens on its own. Each test reads canControl and the door transform after Host time passes, and
 * reads prompts from the screen text.
 */
using UnityEngine;
using Xunit;

public class DoorTests : GameTest
{
	[Fact]
	public void DoorOpensOnUseOnlyInsideItsTrigger()
	{
		Scenes.Register();
		Host.LoadScene(2);
		Host.Frame();
		DoorController door = GameObject.Find("Door").GetComponent<DoorController>();
		// Use before reaching the trigger leaves the door shut.
		Host.Press("Use");
		Host.Frames(2);
		Assert.False(door.canControl);
		// Walking forward for 1.6 s brings the player into the trigger, where the open prompt
		// shows. Use then moves the door to x 2 within 3 s.
		Host.SetAxis("Vertical", 1);
		Host.Seconds(1.6f);
		Host.SetAxis("Vertical", 0);
		Host.Frame();
		Assert.Contains("Label: PRESS E TO OPEN", ScreenText());
		Host.Press("Use");
		Host.Seconds(3);
		Assert.True(door.canControl);
		Assert.Equal(2, door.door.position.x, 2);
	}
}

public class DoorOtherTests : GameTest
{
	[Fact]
	public void ExtTriggersOpenAndCloseForTheirTags()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		DoorController door = Put<DoorController>("Door", new Vector3(0, 1, 50), Vector3.one);
		GameObject car = Put<BoxCollider>("Car", new Vector3(20, 1, 0), Vector3.one, false).gameObject;
		car.tag = "PlayerCar";
		// For each kind, the player and then the PlayerCar-tagged box enter and leave the ext
		// trigger. Player opens for the player, Rover for the car and Both for either, and leaving
		// closes the door again.
		foreach (DoorTrigger kind in new[] { DoorTrigger.Player, DoorTrigger.Rover, DoorTrigger.Both })
		{
			DoorExtController ext = Put<DoorExtController>("Ext", new Vector3(0, 1, 10), Vector3.one * 2);
			ext.doorController = door;
			ext.trigger = kind;
			Go(player, new Vector3(0, 1, 10));
			Assert.Equal(kind != DoorTrigger.Rover, door.canControl);
			Go(player, Vector3.up);
			Assert.False(door.canControl);
			Go(car, new Vector3(0, 1, 10));
			Assert.Equal(kind != DoorTrigger.Player, door.canControl);
			Go(car, new Vector3(20, 1, 0));
			Assert.False(door.canControl);
			// The ext is destroyed and a frame passes before the next kind, so one ext is in the
			// scene at a time.
			Object.Destroy(ext.gameObject);
			Host.Frame();
		}
	}

	[Fact]
	public void HermeticDoorIsLockedDuringAnEventAndWithoutTheKey()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		EventController events = null;
		ObjectiveController objectives = null;
		Host.Build(() =>
		{
			events = Scenes.Make("EnemySpawner", "EnemySpawner", Vector3.zero).AddComponent<EventController>();
			events.gameObject.AddComponent<EnemyController>();
			events.frostScreen = Scenes.Make("Frost", "Untagged", Vector3.zero);
			events.frostScreen.AddComponent<Renderer>().sharedMaterial = Host.Material("frost");
			objectives = Scenes.Make("ObjectiveSpawner", "ObjectiveSpawner", Vector3.zero).AddComponent<ObjectiveController>();
		});
		HermeticDoorController door = Put<HermeticDoorController>("Hermetic", new Vector3(0, 1, 10), Vector3.one * 2);
		door.open.position = new Vector3(0, 5, 10);
		Go(player, new Vector3(0, 1, 10));
		// First pass, with an event running and no key, shows DOOR LOCKED and the door stays shut.
		// Second pass, with no event and the key held, opens it and shows the close prompt.
		foreach (bool locked in new[] { true, false })
		{
			events.Event = locked;
			objectives.haveKey = !locked;
			Host.Seconds(2.1f);
			Host.Press("Use");
			Host.Frame();
			Assert.Contains(locked ? "DOOR LOCKED" : "PRESS E TO CLOSE DOOR", ScreenText());
			Assert.Equal(!locked, door.canControl);
		}
		// With the door already open and the key dropped, Use still leaves it controllable. After
		// 3 s the door sits at the open height y 5 and OpenSound has played.
		objectives.haveKey = false;
		Host.Seconds(2.1f);
		Host.Press("Use");
		Host.Seconds(3);
		Assert.True(door.canControl);
		Assert.Equal(5, door.door.position.y, 2);
		Assert.True(Heard("OpenSound"));
	}

	[Fact]
	public void HermeticDoorStartOpensAfterASecond()
	{
		Scene(() => { });
		HermeticDoorStart door = Put<HermeticDoorStart>("Start", Vector3.zero, Vector3.one);
		door.open.position = new Vector3(0, 5, 0);
		// The door is still at y 0 after 0.9 s and fully raised to y 5 by 4.6 s.
		Host.Seconds(0.9f);
		Assert.Equal(0, door.door.position.y, 3);
		Host.Seconds(3.7f);
		Assert.Equal(5, door.door.position.y, 3);
		Assert.True(Heard("OpenSound"));
	}
}
