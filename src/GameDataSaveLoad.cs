/*
 * Saves and restores the player's position, look input and which of two objectives is active,
 * using PlayerPrefs keys. CheckGameData is the entry point. When the stored objective is 0, which
 * is also what GetInt returns when the key is missing, it writes a save and then resets the player
 * to the spawn point with default look, like count and tutorial flag. Otherwise it calls
 * LoadGameData. SaveGameData always stores objective 1 or 2, so after it has run, later
 * CheckGameData calls take the load path. The player is found in Awake, so these methods rely on
 * Awake having run first.
 */
using UnityEngine;

public class GameDataSaveLoad : MonoBehaviour {

    public GameObject spawnpoint;

    /// <summary>
    /// Default look values, copied into PlayerMouseLook only on a fresh start.
    /// </summary>
    public float inputX;
    public float inputY;

    private GameObject player; //player

    public GameObject objective1;
    public GameObject objective2;

	void Awake()
    {
        player = GameObject.FindWithTag("Player");
    }

    public void CheckGameData()
    {
        if (PlayerPrefs.GetInt("current_objective") == 0)
        {
            //create game data
            SaveGameData();

            //load the default set up
            player.transform.position = new Vector3(spawnpoint.transform.position.x, player.transform.position.y, player.transform.position.z);
            // With the lines before and after it, this copies all three spawn point coordinates,
            // one axis per assignment.
            player.transform.position = new Vector3(player.transform.position.x, spawnpoint.transform.position.y, player.transform.position.z);
            player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, spawnpoint.transform.position.z);

            player.GetComponent<PlayerMouseLook>().inputX = inputX;
            player.GetComponent<PlayerMouseLook>().inputY = inputY;

            player.GetComponent<LikeCounter>().likeCount = 1;
            player.GetComponent<Tutorial>().canTutorial = true;
        }
        else
        {
            //load game data
            LoadGameData();
        }
    }

    public void SaveGameData()
    {
        PlayerPrefs.SetFloat("current_player_pos_x", player.transform.position.x);
        PlayerPrefs.SetFloat("current_player_pos_y", player.transform.position.y);
        PlayerPrefs.SetFloat("current_player_pos_z", player.transform.position.z);

        PlayerPrefs.SetFloat("current_player_rot_x", player.GetComponent<PlayerMouseLook>().inputX);
        PlayerPrefs.SetFloat("current_player_rot_y", player.GetComponent<PlayerMouseLook>().inputY);

        // Objective 1 is saved only while both its collider and its marker are on; any other
        // state, including objective 1 being half disabled, saves 2.
        if (objective1.GetComponent<Collider>().enabled && objective1.GetComponent<UIMarker>().canShow)
        {
            //save game
            PlayerPrefs.SetInt("current_objective", 1);
        }
        else
        {
            //save game
            PlayerPrefs.SetInt("current_objective", 2);
        }
    }

    public void LoadGameData()
    {
        //get data
        player.transform.position = new Vector3(PlayerPrefs.GetFloat("current_player_pos_x"), player.transform.position.y, player.transform.position.z);
        player.transform.position = new Vector3(player.transform.position.x, PlayerPrefs.GetFloat("current_player_pos_y"), player.transform.position.z);
        player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, PlayerPrefs.GetFloat("current_player_pos_z"));

        // GetFloat yields 0 for a missing key, so a direct call with no saved data puts the player
        // at the origin with zero look input.
        player.GetComponent<PlayerMouseLook>().inputX = PlayerPrefs.GetFloat("current_player_rot_x");
        player.GetComponent<PlayerMouseLook>().inputY = PlayerPrefs.GetFloat("current_player_rot_y");


        //get game data
        if (PlayerPrefs.GetInt("current_objective") == 1)
        {
            // Exactly one objective is left with collider and marker on: a stored 1 restores
            // objective1, and any other value restores objective2.
            objective1.GetComponent<Collider>().enabled = true;
            objective1.GetComponent<UIMarker>().canShow = true;

            objective2.GetComponent<Collider>().enabled = false;
            objective2.GetComponent<UIMarker>().canShow = false;
        }
        else
        {
            objective1.GetComponent<Collider>().enabled = false;
            objective1.GetComponent<UIMarker>().canShow = false;

            objective2.GetComponent<Collider>().enabled = true;
            objective2.GetComponent<UIMarker>().canShow = true;
        }
    }

}
