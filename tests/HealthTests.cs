using UnityEngine;
using Xunit;

public class HealthTests : GameTest
{
	[Theory]
	[InlineData(3, 100, false)]
	[InlineData(8, 100, true)]
	[InlineData(15, 95, true)]
	[InlineData(30, 5, true)]
	[InlineData(50, 0, false)]
	public void FallDamageFollowsTheImpactSpeedBands(float height, int hitPoints, bool tripped)
	{
		GameObject player = PlayerScene(new Vector3(0, 1 + height, 0));
		PlayerDynamics dynamics = player.GetComponent<PlayerDynamics>();
		dynamics.TimerFallMax = 0.5f;
		while (!player.GetComponent<CharacterController>().isGrounded) Host.Frame();
		Assert.Equal(hitPoints, player.GetComponent<HealthController>().HitPoints);
		Assert.Equal(tripped ? 2.5f : 5, dynamics.player_forward_speed);
		Assert.Equal(hitPoints > 0, dynamics.canControl);
	}

	[Fact]
	public void DeathTakesControlAndRestartsOnlyAfterTheDelay()
	{
		Scenes.Register();
		Host.LoadScene(2);
		Host.Frame();
		GameObject player = GameObject.FindWithTag("Player");
		player.SendMessage("PlayerApplyDamage", 150f);
		Host.Frame();
		Assert.False(player.GetComponent<PlayerMouseLook>().canControl);
		Assert.False(player.GetComponent<PlayerDynamics>().canControl);
		Assert.True(player.GetComponent<MenuPause>().canInput);
		Host.Seconds(1);
		Host.Press("Use");
		Host.Frames(2);
		Assert.True(player != null);
		Host.Seconds(2);
		Host.Press("Jump");
		Host.Frames(2);
		Assert.True(player == null);
		Assert.Equal(100, GameObject.FindWithTag("Player").GetComponent<HealthController>().HitPoints);
	}
}
