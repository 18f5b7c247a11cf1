/*
 * Spawns one message object at a random tagged spawn point, but only when the stored progress is a
 * multiple of 10. It then gives the same clone to the map controller and to every store and
 * arsenal terminal found by tag.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class MessageController : MonoBehaviour {

	private GameObject[] spawnPoint;
	private GameObject spawnPointRandom;
	public GameObject message;
	public MapController mapController;
	private GameObject gameDataProgress;
	GameObject[] storePoint;
	GameObject[] arsenalPoint;
	
	IEnumerator Start() {
		gameDataProgress = GameObject.FindWithTag("GameDataProgress");
		// Waits 0.1 s before reading progress. Progress 20 or 0 spawns a message; 25 does not.
		yield return new WaitForSeconds(.1f);
			if (gameDataProgress.GetComponent<GameDataProgress>().currentProgress % 10==0)
		StartCoroutine(MakeMessage());
	}

	IEnumerator MakeMessage() {
		spawnPoint = GameObject.FindGameObjectsWithTag("MessageSpawnPoint");
		// The integer Random.Range excludes its maximum, so any index from 0 to Length-1 can be
		// picked. With no tagged spawn points, Range(0,0) returns 0 and indexing the empty array
		// throws.
		spawnPointRandom = spawnPoint[UnityEngine.Random.Range(0,spawnPoint.Length)];
		GameObject messageClone = (GameObject)Instantiate(message, spawnPointRandom.transform.position, spawnPointRandom.transform.rotation);
		// The clone copies the template's active state, so it is activated explicitly.
		messageClone.SetActive(true);
		mapController.message = messageClone;
		// Terminals are looked up only after a further 0.1 s, then each one gets the same clone.
		yield return new WaitForSeconds(.1f);
		storePoint = GameObject.FindGameObjectsWithTag("StoreTerminal");
		foreach (GameObject terminal in storePoint) {
			terminal.GetComponent<SystemStore>().message = messageClone;
		}
		arsenalPoint = GameObject.FindGameObjectsWithTag("ArsenalTerminal");
		foreach (GameObject terminal in arsenalPoint) {
			terminal.GetComponent<SystemArsenal>().message = messageClone;
		}
	}
}
