/*
 * Tracks whether an object tagged Player is inside this trigger and exposes the result through
 * inTrigger for other components to read.
 */
using UnityEngine;

[System.Serializable]
public class EnemyTrapTrigger : MonoBehaviour {
	public bool inTrigger;

    public void OnTriggerEnter(Collider Player) {
        if(Player.gameObject.tag == "Player" ) inTrigger = true;
	}
	public void OnTriggerExit(Collider Player) {
       if(Player.gameObject.tag == "Player" ) inTrigger = false;
	}
}
