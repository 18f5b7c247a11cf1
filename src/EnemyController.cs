/*
 * Runs a level's enemies. Start reads the current progress from the GameDataProgress object, uses
 * it as the cap on roaming enemies and to scale every spawned enemy's hit points, and places traps
 * and turrets once. The MakeEnemy coroutine spawns a random roaming type at random spawn points
 * while a trigger keeps canSpawn set. The first time the resource controller runs dry during
 * spawning, it places blocker spawners at every blocker point. EnemyBlockerSpawner instances read
 * and raise curCountBlocker.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyController : MonoBehaviour {

	public bool canSpawn;
	private bool canSpawnBlocker = true;
	private GameObject[] spawnPoint;
	private GameObject[] spawnPointBlocker;
	private GameObject[] spawnPointTrap;
	private GameObject[] spawnPointTurret;
	private GameObject gameDataProgress;
	public GameObject enemy;	
	public GameObject enemyBlocker;	
	public GameObject enemyTrap;
	public GameObject enemyTurret;	
	public GameObject enemyBomb;	
	public GameObject enemyArrow;	
	public float frequency = 5;
	private float delay;
	public ResourceController resourceController;
	public int maxCount = 10;
	public int curCount;
	public int maxCountLimit = 100;
	public int maxCountBlocker = 3;
	public int curCountBlocker;
	public int maxCountTrap;
	public int maxCountTurret;
	public AudioSource ScreamAudioSource;
	public AudioClip ScreamSound;
	private int randomNumber;
	
    public IEnumerator Start () {
    	gameDataProgress = GameObject.FindWithTag("GameDataProgress");
    	// The roaming cap equals progress, so progress 12 allows 12 counted roaming spawns;
    	// MakeEnemy later clamps this to maxCountLimit.
    	maxCount = gameDataProgress.GetComponent<GameDataProgress>().currentProgress;

    	// If progress is a multiple of 5, such as 5, 10 or 15, the roaming-enemy coroutine is
    	// never started.
    	if (gameDataProgress.GetComponent<GameDataProgress>().currentProgress != 5 &&
    	gameDataProgress.GetComponent<GameDataProgress>().currentProgress % 5 != 0 ) StartCoroutine(MakeEnemy());
    	// Short wait so spawn points in the scene exist before they are collected; MakeEnemy
    	// waits for them when canSpawn is set early.
    	yield return new WaitForSeconds (0.1f);
    	
    	spawnPoint = GameObject.FindGameObjectsWithTag("EnemySpawnPoint");
    	spawnPointBlocker = GameObject.FindGameObjectsWithTag("EnemyBlockerSpawnPoint");   	
        spawnPointTrap = GameObject.FindGameObjectsWithTag("EnemyTrapSpawnPoint");   	
    	spawnPointTurret = GameObject.FindGameObjectsWithTag("EnemyTurretSpawnPoint"); 
    	    	
		// Traps and turrets appear only when progress is 10 or more and not a multiple of 5. Each
		// count is a quarter of progress rounded down, so progress 13 gives 3 traps and 3 turrets.
		if (gameDataProgress.GetComponent<GameDataProgress>().currentProgress % 5 != 0 && 
		gameDataProgress.GetComponent<GameDataProgress>().currentProgress >= 10) {
		maxCountTrap = (int)(gameDataProgress.GetComponent<GameDataProgress>().currentProgress * 0.25f);
			for (int i = 0; i < maxCountTrap; ++i) {
				SpawnEnemyTrap();
			}	
		maxCountTurret = (int)(gameDataProgress.GetComponent<GameDataProgress>().currentProgress * 0.25f);
			for (int j = 0; j < maxCountTurret; ++j) {
				SpawnEnemyTurret();
			}
		}	    						
	}
	
	/// <summary>
	/// Loops for the scene's lifetime; while canSpawn is false or the spawn points are not yet
	/// collected it waits the last delay, which is 0 before the first spawn, so it checks every
	/// frame.
	/// </summary>
	public IEnumerator MakeEnemy() {		
		while (true)
		{	
			if ( canSpawn && spawnPoint != null ) {           	
				// Picks a delay uniformly between half and one and a half times frequency; with
				// frequency 5, that is 2.5 to 7.5 seconds.
				delay = Random.Range(frequency-frequency/2, frequency+frequency/2);  
				if (maxCount > maxCountLimit) maxCount = maxCountLimit;
				if (curCount < (maxCount)) 	RandomEnemySpawn();
				// Fires once per controller, the first time the resource is at or below zero while
				// spawning is active.
				if (canSpawnBlocker && resourceController.currentResource <= 0)
				{ 
				canSpawnBlocker = false;
				SpawnEnemyBlocker(); 
				}			
			}
			yield return new WaitForSeconds(delay);
		}	
	}
	
	public void RandomEnemySpawn() {	
	// The integer overload of Random.Range excludes its upper bound, so 1, 2 and 3 each pick one
	// enemy type with equal chance.
	randomNumber = Random.Range(1, 4);
	
		if (randomNumber == 1) SpawnEnemy();
		if (randomNumber == 2) SpawnEnemyBomb();
		if (randomNumber == 3) SpawnEnemyArrow();
	}
	
	public void SpawnEnemy() {	
		GameObject EnemySpawned = (GameObject)Instantiate(enemy, 
		spawnPoint[Random.Range(0, spawnPoint.Length)].transform.position, enemy.transform.rotation);
		EnemySpawned.SetActive(true);
        // Hit points grow by a quarter of progress and are truncated: a prefab with 10 HP at
        // progress 13 gets (int)(10 + 3.25) = 13.
        EnemySpawned.GetComponent<SystemEnemy>().HitPoints = (int)(
        EnemySpawned.GetComponent<SystemEnemy>().HitPoints 
        + gameDataProgress.GetComponent<GameDataProgress>().currentProgress*0.25f);	
        // This counts toward the maxCount cap that MakeEnemy checks; trap and turret spawns are
        // not counted.
        curCount++;
	}
	
	public void SpawnEnemyBlocker() {	
		// Places one blocker spawner per blocker point, regardless of maxCountBlocker, and plays
		// the scream once after all of them are placed.
		for (int i = 0, j = spawnPointBlocker.Length; i < j; ++i) {
			GameObject EnemyBlockerSpawned = (GameObject)Instantiate(enemyBlocker, spawnPointBlocker[i].transform.position, enemyBlocker.transform.rotation);
			EnemyBlockerSpawned.SetActive(true);
	        EnemyBlockerSpawned.GetComponent<EnemyBlockerSpawner>().HitPoints = (int)(
	        EnemyBlockerSpawned.GetComponent<EnemyBlockerSpawner>().HitPoints 
	        + gameDataProgress.GetComponent<GameDataProgress>().currentProgress*0.25f);	
		}
		ScreamAudioSource.PlayOneShot(ScreamSound,1.0F);
	}
	
	/// <summary>
	/// Points are chosen at random for each trap, so several traps can land on the same point;
	/// turrets work the same way.
	/// </summary>
	public void SpawnEnemyTrap() {	
		GameObject EnemyTrapSpawned = (GameObject)Instantiate(enemyTrap, 
		spawnPointTrap[Random.Range(0, spawnPointTrap.Length)].transform.position, enemyTrap.transform.rotation);
		EnemyTrapSpawned.SetActive(true);
        EnemyTrapSpawned.GetComponent<SystemEnemyTrap>().HitPoints = (int)(
        EnemyTrapSpawned.GetComponent<SystemEnemyTrap>().HitPoints 
        + gameDataProgress.GetComponent<GameDataProgress>().currentProgress*0.25f);				
	}
	
		public void SpawnEnemyTurret() {	

		GameObject EnemyTurretSpawned = (GameObject)Instantiate(enemyTurret, 
			spawnPointTurret[Random.Range(0, spawnPointTurret.Length)].transform.position, enemyTurret.transform.rotation);
		EnemyTurretSpawned.SetActive(true);
        EnemyTurretSpawned.GetComponent<SystemEnemyTurret>().HitPoints = (int)(
        EnemyTurretSpawned.GetComponent<SystemEnemyTurret>().HitPoints 
        + gameDataProgress.GetComponent<GameDataProgress>().currentProgress*0.25f);				
	}
	public void SpawnEnemyBomb() {	
		GameObject EnemyBombSpawned = (GameObject)Instantiate(enemyBomb, spawnPoint[Random.Range(0, spawnPoint.Length)].transform.position, enemyBomb.transform.rotation);
		EnemyBombSpawned.SetActive(true);
        EnemyBombSpawned.GetComponent<SystemEnemyBomb>().HitPoints = (int)(
        EnemyBombSpawned.GetComponent<SystemEnemyBomb>().HitPoints 
        + gameDataProgress.GetComponent<GameDataProgress>().currentProgress*0.25f);		
        curCount++;	
	}
	
	public void SpawnEnemyArrow() {	
		GameObject EnemyArrowSpawned = (GameObject)Instantiate(enemyArrow, spawnPoint[Random.Range(0, spawnPoint.Length)].transform.position, enemyArrow.transform.rotation);
		EnemyArrowSpawned.SetActive(true);
        EnemyArrowSpawned.GetComponent<SystemEnemyArrow>().HitPoints = (int)(
        EnemyArrowSpawned.GetComponent<SystemEnemyArrow>().HitPoints 
        + gameDataProgress.GetComponent<GameDataProgress>().currentProgress*0.25f);
        curCount++;			
	}
}
