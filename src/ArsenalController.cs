using UnityEngine;

[System.Serializable]
public class ArsenalController : UnityEngine.MonoBehaviour
{
	private GameObject[] spawnPoint;
	private GameObject spawnPointRandom;
	public GameObject arsenal;
	public MapController mapController;
	private GameObject gameDataProgress;
	private GameObject[] storePoint;
	private GameObject[] messagePoint;
	
	public virtual System.Collections.IEnumerator Start()
	{
		gameDataProgress = GameObject.FindWithTag("GameDataProgress");
		// The wait lets other objects finish their Start before progress is read.
		yield return new WaitForSeconds(0.1f);
		// Any multiple of five passes, including progress zero, so the first check adds nothing.
		if(gameDataProgress.GetComponent<GameDataProgress>()
			.currentProgress == 5 || gameDataProgress.GetComponent<GameDataProgress>()
			.currentProgress % 5 == 0) StartCoroutine_Auto(MakeArsenal());
		yield break;
	}
	
	public virtual System.Collections.IEnumerator MakeArsenal()
	{
		spawnPoint = GameObject.FindGameObjectsWithTag("ArsenalSpawnPoint");
		// Integer Random.Range excludes its upper bound, so every spawn point can be picked; with
		// none tagged, indexing throws.
		spawnPointRandom = spawnPoint[Random.Range(0, spawnPoint.Length)];
		GameObject arsenalClone = (GameObject) Object.Instantiate(arsenal, spawnPointRandom.transform.position, spawnPointRandom.transform.rotation);
		// A clone keeps its source's active state, so an inactive arsenal template still spawns
		// visible.
		arsenalClone.SetActive(true);
		mapController.arsenal = arsenalClone;
		yield return new WaitForSeconds(0.1f);

		// Every StoreTerminal and MessageTerminal must carry its component, or the cast yields
		// null and throws.
		storePoint = GameObject.FindGameObjectsWithTag("StoreTerminal");
		{
			int storeIndex = 0;
			GameObject[] stores = storePoint;
			for(int storeCount = stores.Length; storeIndex < storeCount; storeIndex++)
			{
				GameObject i = stores[storeIndex];
				i.GetComponent<SystemStore>().arsenal = arsenalClone;
			}
		}

		messagePoint = GameObject.FindGameObjectsWithTag("MessageTerminal");
		{
			int messageIndex = 0;
			GameObject[] messages = messagePoint;
			for(int messageCount = messages.Length; messageIndex < messageCount; messageIndex++)
			{
				GameObject i = messages[messageIndex];
				i.GetComponent<SystemMessage>().arsenal = arsenalClone;
			}
		}
	}
}
