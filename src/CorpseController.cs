/*
 * Spawns a copy of the player corpse prefab at a random corpse spawn point, but only when the
 * saved progress equals the scoreboard's last level. The scoreboard is found in Awake, the
 * progress object in Start, and the comparison runs 0.1 seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class CorpseController : MonoBehaviour {
	
	public GameObject playerCorpse;
	private GameObject[] spawnPoint;
	private GameObject spawnPointRandom;
	private GameObject scoreBoard;
	private GameObject gameDataProgress;
	
	void Awake () {
		scoreBoard = GameObject.FindWithTag ("ScoreBoard");
	}
	
	IEnumerator Start () {
		gameDataProgress = GameObject.FindWithTag ("GameDataProgress");
		
		yield return new WaitForSeconds (0.1f);
		
		if (scoreBoard != null && gameDataProgress.GetComponent<GameDataProgress>().currentProgress == scoreBoard.GetComponent<ScoreController>().lastLevel) 
			MakeCorpse();
	}
	
	void MakeCorpse () {
		spawnPoint = GameObject.FindGameObjectsWithTag ("CorpseSpawnPoint");
		// Random.Range with integer bounds excludes the upper bound, so any index from 0 to Length
		// - 1 can be picked.
		spawnPointRandom = spawnPoint[Random.Range(0, spawnPoint.Length)];
		GameObject clone;
		
		clone = (GameObject) Instantiate(playerCorpse, spawnPointRandom.transform.position, spawnPointRandom.transform.rotation);
		clone.SetActive(true);
	}
}
