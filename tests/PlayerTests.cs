/*
 * Drives a player scene through the test host and checks mouse look, walking, jumping, the jump
 * pad, the fly zone, the teleport and the slowdown from an enemy bullet, by reading transforms and
 * component fields after simulated input. Each test builds its scene with PlayerScene and Scene,
 * sets axes or buttons on Host, advances time and then asserts. Restart rebuilds the scene within
 * one test while PlayerPrefs carry over, so a preference set after Restart is read by the next
 * scene.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	[Fact]
	public void MouseLookTurnsByTheStoredSensitivity()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		Host.SetAxis("Mouse X", 1);
		Host.SetAxis("Mouse Y", 1);
		Host.Frame();
		// One frame at axis 1 is expected to give 3, with Mouse Y coming out negated, so with no
		// stored sensitivity the factor is 3 per frame.
		Assert.Equal(3, player.GetComponent<PlayerMouseLook>().inputX, 3);
		Assert.Equal(-3, player.GetComponent<PlayerMouseLook>().inputY, 3);
		// The player's yaw follows inputX, so it reads 3 degrees after that first frame.
		Assert.Equal(3, player.transform.eulerAngles.y, 1);

		Restart();
		// This is set after Restart but before the scene is built, so the new look component reads
		// 5; two frames at axis 1 then add up to 5 + 5 = 10.
		PlayerPrefs.SetFloat("mouse_sensitivity", 5);
		player = PlayerScene(new Vector3(0, 1, 0));
		Host.SetAxis("Mouse X", 1);
		Host.Frames(2);
		Assert.Equal(10, player.GetComponent<PlayerMouseLook>().inputX, 3);
	}

	[Fact]
	public void WalksForwardBackwardsAndSidewaysAtTheirSpeeds()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		player.GetComponent<PlayerDynamics>().player_backwards_speed = 2;
		Host.SetAxis("Vertical", 1);
		Host.Seconds(1);
		// With the default forward speed, the range 4.7 to 5.1 after one second means about 5
		// units per second.
		Assert.InRange(player.transform.position.z, 4.7f, 5.1f);
		Host.SetAxis("Vertical", -1);
		Host.Seconds(1);
		// Walking backwards at speed 2 for one second takes z from about 5 back to about 3.
		Assert.InRange(player.transform.position.z, 2.7f, 3.1f);
		Host.SetAxis("Vertical", 0);
		Host.SetAxis("Horizontal", 1);
		Host.Seconds(1);
		Assert.InRange(player.transform.position.x, 4.7f, 5.1f);
		// Walking on flat ground keeps the height at 1 and never starts the fall timer.
		Assert.Equal(1, player.transform.position.y, 2);
		Assert.Equal(0, player.GetComponent<PlayerDynamics>().TimerFall);
	}

	[Fact]
	public void JumpAndJumpPadRiseThenLandingEndsTheDrift()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		Host.Press("Jump");
		Host.Seconds(0.45f);
		// About 0.45 s after the press, the player is near the top of the jump, roughly one unit
		// above the ground.
		Assert.InRange(player.transform.position.y, 1.8f, 2.05f);
		Host.Seconds(1);
		Assert.Equal(1, player.transform.position.y, 2);

		// The pad's trigger spans z 2 to 4, so 0.4 s of walking forward reaches it; its velocity
		// of 10 up and 5 forward launches the player above y 4.
		Scene(() => Scenes.Box<JumpPad>("JumpPad", new Vector3(0, 0.5f, 3), new Vector3(2, 1, 2), true).velocity_direction = new Vector3(0, 10, 5));
		Host.SetAxis("Vertical", 1);
		Host.Seconds(0.4f);
		Host.SetAxis("Vertical", 0);
		Host.Seconds(1);
		Assert.True(player.transform.position.y > 4);
		Host.Seconds(2);
		float landed = player.transform.position.z;
		Assert.True(landed > 8);
		Host.Seconds(0.5f);
		// Once the player has landed, z holds for the next half second, so the forward drift from
		// the pad must stop on ground contact.
		Assert.Equal(landed, player.transform.position.z, 2);
		Assert.Equal(1, player.transform.position.y, 2);
	}

	[Fact]
	public void FlyZoneHoldsThePlayerUpWhileJumpIsHeldAndReleasesItOnLeaving()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		// The zone is a 4 by 10 by 4 trigger centred at height 5, so it spans y 0 to 10 and x -2
		// to 2 around the player.
		Scene(() => Scenes.Box<FlyModeToggle>("FlyZone", new Vector3(0, 5, 0), new Vector3(4, 10, 4), true));
		Host.Hold("Jump");
		Host.Seconds(1);
		Host.Release("Jump");
		Host.Frame();
		// The height one frame after Jump is released is the hover height, and it must hold for
		// the following second.
		float top = player.transform.position.y;
		Assert.True(top > 5);
		Host.Seconds(1);
		Assert.Equal(top, player.transform.position.y, 2);
		Assert.True(player.GetComponent<PlayerDynamics>().flyMode);
		Host.SetAxis("Horizontal", 1);
		// One second sideways at about 5 units per second takes the player past x 2 and out of the
		// zone, so fly mode ends and the player falls back to height 1.
		Host.Seconds(1);
		Host.SetAxis("Horizontal", 0);
		Host.Seconds(2);
		Assert.False(player.GetComponent<PlayerDynamics>().flyMode);
		Assert.Equal(1, player.transform.position.y, 2);
	}

	[Fact]
	public void TeleportMovesOnlyThePlayer()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		GameObject box = null;
		Scene(() =>
		{
			Teleport teleport = Scenes.Box<Teleport>("Teleport", new Vector3(0, 1, 2), new Vector3(2, 2, 2), true);
			teleport.TeleportOut = Scenes.Make("Out", "Untagged", new Vector3(50, 1, 50)).transform;
			// The crate overlaps the teleport trigger but must stay at x 0, while the player
			// walking into the trigger is sent to the Out point at x 50.
			box = Scenes.Box<BoxCollider>("Crate", new Vector3(0, 1, 2), Vector3.one, false).gameObject;
		});
		Assert.Equal(0, box.transform.position.x);
		Host.SetAxis("Vertical", 1);
		Host.Seconds(0.3f);
		Assert.Equal(50, player.transform.position.x, 1);
	}

	[Fact]
	public void EnemyBulletSlowsTheWalkUntilItRecoversAndBobbingTakesTheSlowSet()
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		Bobbing bobbing = player.AddComponent<Bobbing>();
		bobbing.CharacterControllerComponent = player.GetComponent<CharacterController>();
		bobbing.player_dynamics = player.GetComponent<PlayerDynamics>();
		// RootBob is a child placed at the player's own position, so its local y starts at 0;
		// NormalPosY 0 and SlowPosY 1 make the two sets easy to tell apart.
		bobbing.RootBob = Scenes.Make("Bob", "Untagged", player.transform.position, player.transform).transform;
		bobbing.NormalPosY = 0;
		bobbing.SlowPosY = 1;
		Host.SetAxis("Vertical", 1);
		Host.Seconds(0.5f);
		// While walking unslowed, the bob stays at the normal set's height of 0.
		Assert.Equal(0, bobbing.RootBob.localPosition.y);

		Scene(() =>
		{
			// The bullet starts at z 8 and moves at 20 units per second towards the walking
			// player, so it hits within the half second and is then expected to be gone.
			EnemyBullet bullet = Fill(Scenes.Box<EnemyBullet>("Bullet", new Vector3(0, 1, 8), new Vector3(0.2f, 0.2f, 0.2f), false));
			bullet.gameObject.AddComponent<Rigidbody>().useGravity = false;
			bullet.rigidbody.velocity = new Vector3(0, 0, -20);
		});
		Host.Seconds(0.5f);
		Assert.Null(GameObject.Find("Bullet"));
		PlayerDynamics dynamics = player.GetComponent<PlayerDynamics>();
		// Right after the hit, the speed is expected between 4 and 4.6, below the full walk speed
		// of about 5.
		Assert.InRange(dynamics.playerSpeed, 4, 4.6f);
		Assert.NotEqual(0, bobbing.RootBob.localPosition.y);
		float z = player.transform.position.z;
		Host.Seconds(0.2f);
		// Covering 0.8 to 0.95 units in 0.2 s means 4 to 4.75 units per second while slowed.
		Assert.InRange(player.transform.position.z - z, 0.8f, 0.95f);
		Host.Seconds(1);
		z = player.transform.position.z;
		Host.Seconds(0.2f);
		// After recovery, the player covers 1 unit per 0.2 s, which is the full 5 units per
		// second.
		Assert.Equal(1, player.transform.position.z - z, 2);

		// With a negative speed, the player is expected not to move at all over 0.2 s, rather than
		// walking backwards.
		dynamics.playerSpeed = -10;
		Host.Frame();
		z = player.transform.position.z;
		Host.Seconds(0.2f);
		Assert.Equal(z, player.transform.position.z, 3);
	}
}
