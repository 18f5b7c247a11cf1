/*
 * Checks that a first run starts at the scene's spawn point with objective 1, one like and the
 * tutorial on. It also checks that a position, view and objective stored in PlayerPrefs before
 * Restart are restored in the next run.
 */
using UnityEngine;
using Xunit;

public class SaveLoadTests : GameTest
{
	[Fact]
	public void FirstRunStartsOnSpawnPointThenLaterRunRestoresPositionViewAndObjective()
	{
		GameObject player = PlayerScene(new Vector3(3, 1, 4));
		Assert.Equal(1, PlayerPrefs.GetInt("current_objective"));
		Assert.Equal(1, player.GetComponent<LikeCounter>().likeCount);
		Assert.True(player.GetComponent<Tutorial>().canTutorial);

		// Only x and z of the position are stored, and rot_x 90 becomes both the look's inputX and
		// the player's yaw.
		PlayerPrefs.SetFloat("current_player_pos_x", 20);
		PlayerPrefs.SetFloat("current_player_pos_z", -7);
		PlayerPrefs.SetFloat("current_player_rot_x", 90);
		PlayerPrefs.SetFloat("current_player_rot_y", 10);
		PlayerPrefs.SetInt("current_objective", 2);
		Restart();
		player = PlayerScene(new Vector3(3, 1, 4));
		Assert.Equal(20, player.transform.position.x, 2);
		Assert.Equal(-7, player.transform.position.z, 2);
		Assert.Equal(90, player.GetComponent<PlayerMouseLook>().inputX);
		Assert.Equal(90, player.transform.eulerAngles.y, 1);
		GameDataSaveLoad saveLoad = player.GetComponent<MenuPause>().saveLoad;
		// With objective 2 stored, the first objective's collider is off and the second
		// objective's marker is shown.
		Assert.False(saveLoad.objective1.GetComponent<Collider>().enabled);
		Assert.True(saveLoad.objective2.GetComponent<UIMarker>().canShow);
	}
}
