/*
 * Exercises level generation. A GenPoint at a corridor's far end picks the next piece from its
 * sets, by the GameDataProgress value and the GenController's remaining points, and a ray that
 * hits layer 9 ends the path with a stop piece. Generate builds this setup, places one corridor
 * and runs a second before the clones are counted by name prefix. The last test checks the prop
 * filler and the overlap checker that reloads the level.
 */
using System;
using UnityEngine;
using Xunit;

public class LevelGenTests : GameTest
{
	/// <summary>
	/// Matching is by prefix, so "Corridor(Clone)" counts as Corridor. "SafeFinal" and "SafeStop"
	/// are not counted under "Final" or "Stop".
	/// </summary>
	static int Count(string name) { return Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name.StartsWith(name)).Length; }

	/// <summary>Lays a corridor whose GenPoint, at its far end, places the next piece from the sets
	/// (the corridor itself as the normal piece), then runs a second.</summary>
	static GenController Generate(int progress, int points, bool wall)
	{
		PlayerScene(new Vector3(0, 1, -50));
		GameObject data = GameObject.FindWithTag("GameDataProgress");
		data.GetComponent<GameDataProgress>().currentProgress = progress;
		GenController gen = data.AddComponent<GenController>();
		gen.currentPoint = points;
		GameObject corridor = Host.Prefab("Corridor");
		// The point lies 10 units ahead inside the corridor prefab, so each placed corridor brings
		// its own point for the next piece.
		GenPoint next = Scenes.Make("Next", "Untagged", new Vector3(0, 0, 10), corridor.transform).AddComponent<GenPoint>();
		next.raycastCheck = next.transform;
		// Bit 9 of the mask matches the layer given to the Wall box.
		next.layer = 1 << 9;
		next.GenObject = next.SafeGenObject = new[] { corridor };
		next.StopGenObject = new[] { Host.Prefab("Stop") };
		next.FinalGenObject = new[] { Host.Prefab("Final") };
		next.SafeStopGenObject = new[] { Host.Prefab("SafeStop") };
		next.SafeFinalGenObject = new[] { Host.Prefab("SafeFinal") };
		next.BossGenObject = new[] { Host.Prefab("Boss") };
		Host.Build(() =>
		{
			// With the wall present, the first point's ray is blocked and a Stop piece is placed
			// instead of a corridor.
			if (wall) Scenes.Box<BoxCollider>("Wall", new Vector3(0, 0, 35), Vector3.one, false).gameObject.layer = 9;
			UnityEngine.Object.Instantiate(corridor, Vector3.zero, Quaternion.identity);
		});
		Host.Seconds(1);
		return gen;
	}

	[Fact]
	public void PiecesChainUntilTheCounterEndsWithAFinalPiece()
	{
		// With progress 11 and 3 points, corridors stand at z 0, 10 and 20, and the Final piece
		// closes the chain at z 30 with the counter at 0.
		GenController gen = Generate(11, 3, false);
		Assert.Equal(3, Count("Corridor"));
		Assert.Equal(1, Count("Final"));
		Assert.Equal(0, gen.currentPoint);
		Assert.Equal(30, GameObject.Find("Final(Clone)").transform.position.z, 3);
	}

	[Fact]
	public void SafeSetsOnMultiplesOfFiveABossPieceOnTensAndABlockedRayCapsThePath()
	{
		// Progress 15, a multiple of five, uses the safe sets. With 0 points the chain ends at
		// once with SafeStop. Progress 20 places a Boss piece without spending a point.
		Generate(15, 3, false);
		Assert.Equal(3, Count("Corridor"));
		Assert.Equal(1, Count("SafeFinal"));
		// Restart fails the test if any handler threw, then starts an empty engine so each case
		// counts only its own pieces.
		Restart();
		GenController gen = Generate(11, 5, true);
		Assert.Equal(1, Count("Corridor"));
		Assert.Equal(1, Count("Stop"));
		Assert.Equal(5, gen.currentPoint);
		Restart();
		Generate(15, 0, false);
		Assert.Equal(1, Count("SafeStop"));
		Restart();
		gen = Generate(20, 3, false);
		Assert.Equal(1, Count("Boss"));
		Assert.Equal(1, Count("Corridor"));
		Assert.Equal(3, gen.currentPoint);
	}

	[Fact]
	public void FillerAddsOnePropAndTheCheckerReloadsOnAnOverlapThenGoes()
	{
		Scenes.Register();
		Host.LoadScene(2);
		GenPointFiller filler = null;
		GenCollisionChecker checker = null;
		Host.Build(() =>
		{
			filler = Scenes.Make("Filler", "Untagged", new Vector3(5, 0, 5)).AddComponent<GenPointFiller>();
			filler.PropsObject = new[] { Host.Prefab("Crate") };
			checker = Scenes.Box<GenCollisionChecker>("Checker", new Vector3(50, 0, 50), Vector3.one, true);
		});
		// The filler parents one Crate clone to itself. A checker that overlaps nothing is
		// destroyed within 0.1 s.
		Host.Frame();
		Assert.Equal("Crate(Clone)", filler.transform.GetChild(0).name);
		Host.Seconds(0.1f);
		Assert.True(checker == null);
		GameObject player = GameObject.FindWithTag("Player");

		Host.Build(() =>
		{
			checker = Scenes.Box<GenCollisionChecker>("Checker", new Vector3(50, 0, 50), Vector3.one, true);
			// A GenCollision-tagged box that overlaps the new checker makes it reload the level,
			// so the old player is destroyed and a new one is found.
			Scenes.Box<BoxCollider>("OtherPiece", new Vector3(50, 0, 50.5f), Vector3.one, false).tag = "GenCollision";
		});
		Host.Frames(2);
		Assert.True(player == null);
		Assert.NotNull(GameObject.FindWithTag("Player"));
	}
}
