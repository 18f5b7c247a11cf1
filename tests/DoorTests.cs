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
		Host.Press("Use");
		Host.Frames(2);
		Assert.False(door.canControl);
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
