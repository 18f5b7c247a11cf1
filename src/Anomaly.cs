/*
 * While the player is inside this trigger, the referenced EnemySpawner's canSpawn stays true;
 * leaving the trigger sets it false.
 */
using UnityEngine;

[System.Serializable]
public class Anomaly : MonoBehaviour
{
	public GameObject enemySpawner;
    void OnTriggerEnter(Collider Player)
    {
        if (Player.gameObject.tag == "Player")
            enemySpawner.GetComponent<EnemySpawner>().canSpawn = true;
    }
    void OnTriggerExit(Collider Player)
    {
        if (Player.gameObject.tag == "Player")
            enemySpawner.GetComponent<EnemySpawner>().canSpawn = false;
    }
}
