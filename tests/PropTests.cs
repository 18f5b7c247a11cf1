/*
 * Checks the small transform behaviours used on props: steady rotation, translation and random
 * rotation along a chosen axis, a frozen world rotation, look-at, the terrain base map distance, a
 * random texture, NPC head tracking and the mouse orbit. Each test builds its objects with
 * Host.Build or Scene, advances time, and then compares transforms with Near or with exact
 * asserts.
 */
using UnityEngine;
using Xunit;

public class PropTests : GameTest
{
	[Fact]
	public void RotateTranslateAndRandomRotateEachOnTheirAxis()
	{
		TransformRotate[] spins = new TransformRotate[3];
		TransformTranslate[] moves = new TransformTranslate[3];
		TransformRotateRandom[] randoms = new TransformRotateRandom[3];
		Host.Build(() =>
		{
			for (int i = 0; i < 3; i++)
			{
				spins[i] = Scenes.Make("Spin", "Untagged", Vector3.zero).AddComponent<TransformRotate>();
				// The loop index is cast to each axis enum in turn; going by the assertions, 0 is
				// x, 1 is y and 2 is z.
				spins[i].axis = (twistAxis)i;
				spins[i].speed = 45;
				moves[i] = Scenes.Make("Move", "Untagged", Vector3.zero).AddComponent<TransformTranslate>();
				moves[i].axis = (moveAxis)i;
				moves[i].speed = 2;
				// A yaw of 90 makes the local axes differ from the world ones. After 1 s at 2
				// units per second, local x ends at world (0, 0, -2) and local z at world (2, 0,
				// 0), so movement follows the object's own axes.
				moves[i].transform.rotation = Quaternion.Euler(0, 90, 0);
				randoms[i] = Scenes.Make("Random", "Untagged", Vector3.zero).AddComponent<TransformRotateRandom>();
				randoms[i].axis = (rotAxis)i;
			}
		});
		Host.Seconds(1);
		Near(new Vector3(45, 0, 0), spins[0].transform.localEulerAngles);
		Near(new Vector3(0, 45, 0), spins[1].transform.localEulerAngles);
		Near(new Vector3(0, 0, 45), spins[2].transform.localEulerAngles);
		Near(new Vector3(0, 0, -2), moves[0].transform.position);
		Near(new Vector3(0, 2, 0), moves[1].transform.position);
		Near(new Vector3(2, 0, 0), moves[2].transform.position);
		Vector3 r = randoms[2].transform.localEulerAngles;
		// A random z rotation leaves x and y at 0 and gives a positive, whole-number z angle.
		Assert.True(r.x == 0 && r.y == 0 && r.z > 0);
		Assert.Equal(r.z, Mathf.Round(r.z), 2);
	}

	[Fact]
	public void FrozenRotationLookAtTerrainAndRandomTexture()
	{
		Transform frozen = null, looker = null, target = null;
		Terrain terrain = null;
		TextureRandom textured = null;
		Scene(() =>
		{
			GameObject parent = Scenes.Make("Parent", "Untagged", Vector3.zero);
			// The parent spins at 30 degrees per second, yet the frozen child must keep the
			// identity world rotation.
			parent.AddComponent<TransformRotate>().speed = 30;
			frozen = Scenes.Make("Frozen", "Untagged", Vector3.zero, parent.transform).transform;
			frozen.gameObject.AddComponent<TransformFreezeRotation>();
			target = Scenes.Make("Target", "Untagged", new Vector3(10, 0, 0)).transform;
			looker = Scenes.Make("Looker", "Untagged", Vector3.zero).transform;
			looker.gameObject.AddComponent<LookAt>().Target = target;
			terrain = Scenes.Make("Terrain", "Untagged", Vector3.zero).AddComponent<Terrain>();
			terrain.gameObject.AddComponent<TerrainDistanceFix>();
			textured = Fill(Scenes.Make("Poster", "Untagged", Vector3.zero).AddComponent<TextureRandom>());
			textured.myTextures = new[] { Host.Texture("a"), Host.Texture("b") };
			textured.gameObject.AddComponent<Renderer>().sharedMaterial = Host.Material("poster");
		});
		Host.Seconds(1);
		Assert.Equal(Quaternion.identity, frozen.rotation);
		Near(new Vector3(1, 0, 0), looker.forward);
		target.position = new Vector3(0, 0, -5);
		Host.Frame();
		Near(new Vector3(0, 0, -1), looker.forward);
		Assert.Equal(10000, terrain.basemapDistance);
		// Assert.Contains with two strings checks that the texture name is a substring of "ab", so
		// it must be a or b.
		Assert.Contains(textured.renderer.material.mainTexture.name, "ab");
	}

	[Fact]
	public void NpcHeadTurnsToThePlayerOnlyNearAndInSight()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 3));
		NPCHeadFollow npc = null;
		Host.Build(() =>
		{
			npc = Scenes.Make("Npc", "Untagged", new Vector3(0, 1, 0)).AddComponent<NPCHeadFollow>();
			npc.neck = Scenes.Make("Neck", "Untagged", new Vector3(0, 1, 0), npc.transform).transform;
			npc.head = Scenes.Make("Head", "Untagged", new Vector3(0, 1.8f, 0), npc.neck).transform;
			npc.head.rotation = Quaternion.Euler(0, 90, 0);
		});
		// With the player at (2, 1, 3), the bearing from the NPC is atan2(2, 3), about 33.7
		// degrees, which falls in the expected 30 to 36.
		Go(player, new Vector3(2, 1, 3));
		Host.Seconds(3);
		Assert.InRange(npc.head.eulerAngles.y, 30, 36);
		// The player at z -3 is behind the NPC and the player at z 8 is too far away, so in both
		// cases the head keeps its starting yaw of 90.
		Go(player, new Vector3(0, 1, -3));
		Host.Seconds(3);
		Assert.Equal(90, npc.head.eulerAngles.y, 0);
		Go(player, new Vector3(0, 1, 8));
		Host.Seconds(3);
		Assert.Equal(90, npc.head.eulerAngles.y, 0);
	}

	[Fact]
	public void MouseOrbitCirclesItsTargetWithinTheClampedAnglesAndDistance()
	{
		MouseOrbit orbit = null;
		Scene(() =>
		{
			orbit = Scenes.Make("Orbit", "Untagged", Vector3.zero).AddComponent<MouseOrbit>();
			orbit.target = Scenes.Make("Target", "Untagged", new Vector3(0, 0, 5)).transform;
			orbit.xSpeed = 90;
		});
		Host.SetAxis("Mouse X", 1);
		Host.SetAxis("Mouse ScrollWheel", -1);
		Host.Frame();
		// One frame of Mouse X 1 at xSpeed 90, with the scroll at -1, puts the camera at (-25, 0,
		// 5): a 90-degree turn around the target at z 5, at distance 25.
		Near(new Vector3(-25, 0, 5), orbit.transform.position);
		Host.SetAxis("Mouse X", 0);
		Host.SetAxis("Mouse ScrollWheel", 0);
		Host.SetAxis("Mouse Y", -10);
		Host.Frame();
		// Mouse Y -10 pushes inputY past the limit, and it is clamped to 60.
		Assert.Equal(60, orbit.inputY);
		// An input of 400 comes back as 40, so it is folded by 360 first; -300 comes back as -60,
		// the lower bound, so it is only clamped.
		Assert.Equal(40, MouseOrbit.ClampAngle(400, -60, 60));
		Assert.Equal(-60, MouseOrbit.ClampAngle(-300, -60, 60));
	}
}
