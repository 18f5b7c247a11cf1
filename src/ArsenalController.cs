/*
 * On levels whose progress is a multiple of five, places one copy of the arsenal prefab at a
 * randomly chosen tagged spawn point. It then hands that copy to the map controller and to each
 * store and message terminal. Start waits briefly before reading progress, and MakeArsenal waits
 * again before looking up the terminals.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ArsenalController : MonoBehaviour
{
	private GameObject[] spawnPoint;
	private GameObject spawnPointRandom;
	public GameObject arsenal;
	public MapController mapController;
	private GameObject gameDataProgress;
	private GameObject[] storePoint;
	private GameObject[] messagePoint;
	
	public virtual IEnumerator Start()
	{
		gameDataProgress = GameObject.FindWithTag("GameDataProgress");
		yield return new WaitForSeconds(0.1f);
		// Progress 10 or 0 passes the multiple-of-five test and spawns; progress 7 does not.
		if(gameDataProgress.GetComponent<GameDataProgress>().currentProgress == 5 || gameDataProgress.GetComponent<GameDataProgress>().currentProgress % 5 == 0) StartCoroutine(MakeArsenal());
		yield break;
	}
	
	public virtual IEnumerator MakeArsenal()
	{
		spawnPoint = GameObject.FindGameObjectsWithTag("ArsenalSpawnPoint");
		// The integer Random.Range excludes its upper bound, so the index runs from 0 to Length -
		// 1. With no tagged spawn point, indexing the empty array throws.
		spawnPointRandom = spawnPoint[Random.Range(0, spawnPoint.Length)];
		GameObject arsenalClone = (GameObject) Object.Instantiate(arsenal, spawnPointRandom.transform.position, spawnPointRandom.transform.rotation);
		arsenalClone.SetActive(true);
		mapController.arsenal = arsenalClone;
		yield return new WaitForSeconds(0.1f);

		// Every StoreTerminal and MessageTerminal must carry its component, or GetComponent yields
		// null and the assignment throws.
		storePoint = GameObject.FindGameObjectsWithTag("StoreTerminal");
		foreach (GameObject terminal in storePoint)
		{
			terminal.GetComponent<SystemStore>().arsenal = arsenalClone;
		}

		messagePoint = GameObject.FindGameObjectsWithTag("MessageTerminal");
		foreach (GameObject terminal in messagePoint)
		{
			terminal.GetComponent<SystemMessage>().arsenal = arsenalClone;
		}
	}
}
