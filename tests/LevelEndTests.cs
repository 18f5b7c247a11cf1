/*
 * Checks the level exit: Use pressed away from the exit, or with a dead player, keeps level 2. Use
 * inside the exit with a living player draws loading_bar and then loads level 3.
 */
using UnityEngine;
using Xunit;

public class LevelEndTests : GameTest
{
	[Fact]
	public void UseInsideTheExitWithALivingPlayerLoadsTheNextSector()
	{
		Scenes.Register();
		Host.LoadScene(2);
		Host.Frame();
		GameObject player = GameObject.FindWithTag("Player");
		Host.Press("Use");
		Host.Frames(6);
		Assert.Equal(2, Application.loadedLevel);

		// This position is inside the exit, where the leave prompt is shown.
		player.transform.position = new Vector3(0, 1, 30);
		Host.Frame();
		Assert.Contains("PRESS E TO LEAVE SECTOR", ScreenText());
		player.GetComponent<HealthController>().HitPoints = 0;
		Host.Press("Use");
		Host.Frames(6);
		Assert.Equal(2, Application.loadedLevel);

		player.GetComponent<HealthController>().HitPoints = 50;
		Host.Press("Use");
		Host.Frames(2);
		Assert.Equal("loading_bar", Host.Screen[Host.Screen.Count - 1].text);
		Host.Frames(4);
		Assert.Equal(3, Application.loadedLevel);
	}
}
