/*
 * A standalone spawner that, while canSpawn is set, places the enemy prefab at a random
 * inspector-assigned point after each random delay, up to maxCount counted spawns.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemySpawner : MonoBehaviour {

	public bool canSpawn;		
	public GameObject[] spawnPoint;
	public GameObject enemy;	
	public float frequency = 5;
	private float delay;
	public int maxCount = 10;
	public int curCount;
	
	public void Start () {
    		StartCoroutine(MakeEnemy());
	}
	
	public IEnumerator MakeEnemy() {		
		while (true)
		{	
			if ( canSpawn ) {           	
				// The delay ranges from half to one and a half times frequency. While canSpawn is
				// false, the old delay is reused; it starts at 0, so the check runs every frame
				// until the first spawn.
				delay = Random.Range(frequency-frequency/2, frequency+frequency/2);   	          
				if (curCount < (maxCount)) SpawnEnemy();
							
			}
			yield return new WaitForSeconds(delay);
		}	
	}
	
	public void SpawnEnemy() {	
		GameObject EnemySpawned = (GameObject)Instantiate(enemy, spawnPoint[Random.Range(0, spawnPoint.Length)].transform.position, enemy.transform.rotation);
		EnemySpawned.SetActive(true);
        curCount++;
	}
}
