/*
 * Spawns one blocker enemy at this object's position when the player enters its trigger, then
 * waits until that enemy is gone and a cooldown has run out before it allows another. Update
 * drives the cooldown by watching the spawned instance. Each spawn also depends on the scene's
 * EnemyController keeping its blocker count below its cap, and this class raises that count every
 * time it spawns.
 */
using UnityEngine;

[System.Serializable]
public class EnemyBlockerSpawner : MonoBehaviour {
	private bool inTrigger;
	private bool canSpawn; 
	public GameObject enemy;	
	private GameObject enemySpawned;
	private bool canTimer;
	public float timer = 30;
	private float currentTimer;
	private GameObject EnemySpawner;
	
	public int HitPoints = 50;

	public void Start () {		
		EnemySpawner = GameObject.FindWithTag("EnemySpawner"); 	
		currentTimer = timer;
	}
	
	public void Update () {
	
		if (canTimer) {
			currentTimer -= Time.deltaTime;			
			// The test !(x > 0) ends the cooldown at zero or below. Because canSpawn starts false,
			// with timer 30 the first spawn can happen no sooner than 30 seconds after Start.
			if (!(currentTimer > 0)) {
				canTimer = false;
				currentTimer = timer;
				canSpawn = true;
				
			}
			
		}
		// A destroyed Unity object compares equal to null, so the countdown restarts once the last
		// blocker has been destroyed and no spawn is pending.
		if (!canSpawn && enemySpawned == null) {
			canTimer = true;
		}
		
	}

    public void OnTriggerEnter(Collider Player) {
        if(Player.gameObject.tag == "Player" ) {
        	inTrigger = true;
        	if (canSpawn)
			{
			// When the controller's blocker cap is reached, canSpawn stays true, so the next time
			// the player enters the trigger the spawn is tried again.
			if (EnemySpawner.GetComponent<EnemyController>().curCountBlocker < EnemySpawner.GetComponent<EnemyController>().maxCountBlocker) {
					canSpawn = false;
					SpawnBlocker();
				}
			}
		}
	}
	public void OnTriggerExit(Collider Player) {
       if(Player.gameObject.tag == "Player" ) inTrigger = false;
	}
	
	public void SpawnBlocker() {
		GameObject EnemyBlockerSpawned = (GameObject)Instantiate(enemy, transform.position, enemy.transform.rotation);
		EnemyBlockerSpawned.SetActive(true);
		EnemyBlockerSpawned.GetComponent<SystemEnemyBlocker>().HitPoints = HitPoints;
		enemySpawned = EnemyBlockerSpawned;
		EnemySpawner.GetComponent<EnemyController>().curCountBlocker = EnemySpawner.GetComponent<EnemyController>().curCountBlocker + 1; }
}
