/*
 * The first time the player or the player's car enters this trigger, the EnemySpawner starts its
 * enemy loop and turns its event on; doOnce ignores every later entry.
 */
using UnityEngine;
[System.Serializable]
public class BossTrigger : MonoBehaviour 
{
	private GameObject enemySpawner;
	
	private bool doOnce = true;
	
	void OnTriggerEnter(Collider Player)
	{
		if (Player.gameObject.tag == "Player" || Player.gameObject.tag == "PlayerCar")
        {
        if (doOnce)
        {
            doOnce = false;
                enemySpawner = GameObject.FindWithTag("EnemySpawner");
                // The coroutine belongs to this component, so it stops if this object is disabled
                // or destroyed.
                StartCoroutine(enemySpawner.GetComponent<EnemyController>().MakeEnemy());
                enemySpawner.GetComponent<EventController>().EventOn();
        }
		}
	}
}
