/*
 * Lets the player's presence in this trigger switch the linked EnemyController's spawning on and
 * off. OnTriggerStay sets it again on every physics step while the player stays inside.
 */
using UnityEngine;

[System.Serializable]
public class EnemySpawnToggle : MonoBehaviour {
	public EnemyController enemyController;

    public void OnTriggerStay(Collider Player) {
        if(Player.gameObject.tag == "Player" ) enemyController.canSpawn = true;
	}
	public void OnTriggerExit(Collider Player) {
       if(Player.gameObject.tag == "Player" ) enemyController.canSpawn = false;
	}


}
