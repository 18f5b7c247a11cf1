/*
 * Checks the spawners for items, choice points, pickups, terminals, corpses and graffiti, and
 * checks destructibles and damage zones. Each test builds a small scene on PlayerScene and
 * advances Host time. Count tallies untagged objects by name so clones can be counted as they
 * appear and go. Restart clears the scene between two setups inside one test.
 */
using System;
using UnityEngine;
using Xunit;

public class ContentTests : GameTest
{
	/// <summary>
	/// Counts untagged objects only, so clones that carry any other tag are not counted.
	/// </summary>
	static int Count(string name) { return Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == name).Length; }

	[Fact]
	public void ItemsArePlacedByRayOnAllowedSurfacesUpToTheirCountAndFreeTheirSlots()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		ItemController items = null;
		Host.Build(() =>
		{
			items = Fill(Scenes.Make("Items", "Untagged", Vector3.zero).AddComponent<ItemController>());
			items.fromPosition = items.transform;
			items.Range = 10;
			items.maxCount = 2;
			ItemPoint point = Prefab<ItemPoint>("Item");
			point.Player = player.transform;
			point.itemController = items;
			items.item = new[] { point.gameObject };
		});
		// No item exists at 29 s and one exists at 30.1 s, so the first item comes near the 30 s
		// mark. It rests at height 0, where the ray met the ground.
		Host.Seconds(29);
		Assert.Equal(0, Count("Item(Clone)"));
		Host.Seconds(1.1f);
		Assert.Equal(1, Count("Item(Clone)"));
		Assert.Equal(0, GameObject.Find("Item(Clone)").transform.position.y, 3);
		// Another 30 s brings the second item, reaching maxCount 2.
		Host.Seconds(30);
		Assert.Equal(2, items.curCount);
		Assert.Equal(2, Count("Item(Clone)"));
		// A DistanceToDestroy of 0 makes each item remove itself, and curCount is back to 0 within
		// two frames, freeing both slots.
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Untagged"))
			if (go.name == "Item(Clone)") go.GetComponent<ItemPoint>().DistanceToDestroy = 0;
		Host.Frames(2);
		Assert.Equal(0, items.curCount);

		Restart();
		PlayerScene(new Vector3(0, 1, 0));
		Host.Build(() =>
		{
			// A Water-tagged slab covers the ground, and no choice point is placed in 65 s, so
			// water is not an allowed surface.
			Scenes.Box<BoxCollider>("Pool", new Vector3(0, 0.05f, 0), new Vector3(40, 0.1f, 40), false).tag = "Water";
			ChoiceController choices = Fill(Scenes.Make("Choices", "Untagged", Vector3.zero).AddComponent<ChoiceController>());
			choices.fromPosition = choices.transform;
			choices.Range = 10;
		});
		Host.Seconds(65);
		Assert.Equal(0, GameObject.Find("Choices").GetComponent<ChoiceController>().curCount);
	}

	[Fact]
	public void ChoicePointHidesItsMarkerNearbyAndGoesFarAwayWhilePickupsComeAtTheirPoints()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		ChoiceController choices = null;
		Host.Build(() =>
		{
			choices = Fill(Scenes.Make("Choices", "Untagged", Vector3.zero).AddComponent<ChoiceController>());
			choices.fromPosition = choices.transform;
			choices.Range = 1;
			ChoicePoint point = Prefab<ChoicePoint>("Choice");
			Fill(point.gameObject.AddComponent<UIMarker>());
			point.Player = player.transform;
			point.choiceController = choices;
			point.DistanceToDestroy = 50;
			choices.choicePoint = point.gameObject;
			Scenes.Make("PickupSpawnPoint", "PickupSpawnPoint", new Vector3(7, 0, 7));
			Fill(Scenes.Make("Pickups", "Untagged", Vector3.zero).AddComponent<PickupController>()).rakePickup.name = "Rake";
		});
		// At range 1 a choice point is placed by 0.2 s, and its marker's canShow is false with the
		// player close. The rake pickup appears at the spawn point's x of 7.
		Host.Seconds(0.2f);
		Assert.Equal(1, choices.curCount);
		Assert.False(GameObject.Find("Choice(Clone)").GetComponent<UIMarker>().canShow);
		Assert.Equal(7, GameObject.Find("Rake(Clone)").transform.position.x);
		// After 31 s there is still one choice point while the player is within its
		// DistanceToDestroy of 50.
		Host.Seconds(31);
		Assert.Equal(1, Count("Choice(Clone)"));
		// Moving the player 60 m away, past 50, removes the point and frees its count.
		player.transform.position = new Vector3(0, 1, 60);
		Host.Frames(2);
		Assert.Equal(0, choices.curCount);
		Assert.Equal(0, Count("Choice(Clone)"));
	}

	/// <summary>
	/// Progress 10 gives both terminals, 15 gives the arsenal only, and 11 gives neither. Each
	/// terminal that appears is also handed to the store and to the other terminal.
	/// </summary>
	[Theory]
	[InlineData(10, true, true)]
	[InlineData(15, true, false)]
	[InlineData(11, false, false)]
	public void ArsenalAndMessageTerminalsComeByProgressAndAreHandedOn(int progress, bool arsenal, bool message)
	{
		PlayerScene(new Vector3(0, 1, 0));
		GameObject.FindWithTag("GameDataProgress").GetComponent<GameDataProgress>().currentProgress = progress;
		MapController map = null;
		SystemStore store = null;
		SystemMessage messageTerminal = null;
		SystemArsenal arsenalTerminal = null;
		Host.Build(() =>
		{
			foreach (string tag in new[] { "ArsenalSpawnPoint", "MessageSpawnPoint" }) Scenes.Make(tag, tag, new Vector3(3, 0, 3));
			map = Scenes.Make("Map", "Untagged", Vector3.zero).AddComponent<MapController>();
			store = Scenes.Make("Store", "StoreTerminal", Vector3.zero).AddComponent<SystemStore>();
			messageTerminal = Scenes.Make("MessageTerminal", "MessageTerminal", Vector3.zero).AddComponent<SystemMessage>();
			arsenalTerminal = Scenes.Make("ArsenalTerminal", "ArsenalTerminal", Vector3.zero).AddComponent<SystemArsenal>();
			ArsenalController arsenals = Fill(Scenes.Make("Arsenals", "Untagged", Vector3.zero).AddComponent<ArsenalController>());
			MessageController messages = Fill(Scenes.Make("Messages", "Untagged", Vector3.zero).AddComponent<MessageController>());
			arsenals.mapController = messages.mapController = map;
		});
		Host.Seconds(0.3f);
		Assert.Equal(arsenal, map.arsenal != null);
		Assert.Equal(message, map.message != null);
		if (arsenal) Assert.True(store.arsenal == map.arsenal && messageTerminal.arsenal == map.arsenal && map.arsenal.activeSelf);
		if (message) Assert.True(store.message == map.message && arsenalTerminal.message == map.message);
	}

	[Fact]
	public void CorpseLiesWhereThePlayerLastDiedAndGraffitiShowTheComments()
	{
		PlayerScene(new Vector3(0, 1, 0));
		GraffityController graffity = null;
		Host.Build(() =>
		{
			ScoreController score = Scenes.Make("ScoreBoard", "ScoreBoard", Vector3.zero).AddComponent<ScoreController>();
			score.lastLevel = 10;
			score.levelScore = 7;
			Scenes.Make("CorpseSpawnPoint", "CorpseSpawnPoint", new Vector3(4, 0, 4));
			Fill(Scenes.Make("Corpses", "Untagged", Vector3.zero).AddComponent<CorpseController>()).playerCorpse.name = "Corpse";
			GameObject wall = Scenes.Make("Graffity", "Untagged", Vector3.zero);
			for (int i = 0; i < 3; i++) Scenes.Make("Line", "Untagged", Vector3.zero, wall.transform).AddComponent<TextMesh>().text = "old";
			graffity = wall.AddComponent<GraffityController>();
			graffity.commentsList = new[] { "first", "second" };
		});
		// The corpse comes at the spawn point with lastLevel 10, and levelScore 7 becomes
		// currentLevel. With two comments and three lines, the second line shows the second
		// comment and the third keeps "old".
		Host.Seconds(0.2f);
		Assert.Equal(4, GameObject.Find("Corpse(Clone)").transform.position.x);
		Assert.Equal(7, graffity.currentLevel);
		Assert.Equal("second", graffity.transform.GetChild(1).GetComponent<TextMesh>().text);
		Assert.Equal("old", graffity.transform.GetChild(2).GetComponent<TextMesh>().text);

		// With lastLevel 9, no corpse is spawned.
		Restart();
		PlayerScene(new Vector3(0, 1, 0));
		Host.Build(() =>
		{
			Scenes.Make("ScoreBoard", "ScoreBoard", Vector3.zero).AddComponent<ScoreController>().lastLevel = 9;
			Scenes.Make("CorpseSpawnPoint", "CorpseSpawnPoint", new Vector3(4, 0, 4));
			Fill(Scenes.Make("Corpses", "Untagged", Vector3.zero).AddComponent<CorpseController>()).playerCorpse.name = "Corpse";
		});
		Host.Seconds(0.2f);
		Assert.Null(GameObject.Find("Corpse(Clone)"));
	}

	[Fact]
	public void DestructiblesBreakIntoTheirModelsAndDamageZonesHurtWhatTheyTouch()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		DestructibleObject barrel = Put<DestructibleObject>("Barrel", new Vector3(0, 1, 10), Vector3.one, false);
		DestructibleObjectPickupBox box = Put<DestructibleObjectPickupBox>("Box", new Vector3(5, 1, 10), Vector3.one, false);
		box.Pickup = new[] { Host.Prefab("Ammo") };
		// 33.7 damage leaves the barrel at 66 HitPoints and plays Sound.
		barrel.SendMessage("ApplyDamage", 33.7f);
		Assert.Equal(66, barrel.HitPoints);
		Assert.True(Heard("Sound"));
		// 10 damage breaks the box, which drops its Pickup entry and is gone a frame later.
		box.SendMessage("ApplyDamage", 10f);
		Host.Frame();
		Assert.NotNull(GameObject.Find("Ammo(Clone)"));
		Assert.True(box == null);

		// A 3 m zone with Damage 70 placed over the barrel breaks it into DeadModel within a
		// frame. The player walking in takes 70 and ends at 30.
		DamageTrigger zone = Put<DamageTrigger>("Zone", new Vector3(0, 1, 10), Vector3.one * 3);
		zone.Damage = 70;
		Host.Frame();
		Assert.True(barrel == null);
		Assert.NotNull(GameObject.Find("DeadModel(Clone)"));
		Go(player, new Vector3(0, 1, 10));
		Assert.Equal(30, player.GetComponent<HealthController>().HitPoints);

		// A Rigidbody rock dropped from y 4 onto the player deals 20 on impact, taking health from
		// 30 to 10.
		DamageCollision rock = Put<DamageCollision>("Rock", new Vector3(0, 4, 10), Vector3.one * 0.5f, false);
		rock.Damage = 20;
		rock.gameObject.AddComponent<Rigidbody>();
		Host.Seconds(1);
		Assert.Equal(10, player.GetComponent<HealthController>().HitPoints);
	}
}
