/*
 * Keeps a capped number of ambient sounds playing around fromPosition. Start picks a prefab from
 * the game's progress value and starts a loop. Every ten seconds, that loop spawns one more sound
 * if curCount is below maxCount. curCount rises here and falls in AmbientSound.OnDestroy.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AmbientSoundController : MonoBehaviour
{
    private GameObject ambientSound;
    public GameObject ambientSound1;
    public GameObject ambientSound2;
    public Transform fromPosition;
	public int maxCount = 10;
	public int curCount;
	public float Range = 100f;
    private float delay = 10f;
    private GameObject gameDataProgress;
    void Start()
    {
        gameDataProgress = GameObject.FindWithTag("GameDataProgress");
        // Progress values divisible by 10, including 0, choose ambientSound2; all others choose
        // ambientSound1.
        if (gameDataProgress.GetComponent<GameDataProgress>().currentProgress % 10 != 0)
        {
            ambientSound = ambientSound1;
        }
        else
        {
            ambientSound = ambientSound2;
        }
        StartCoroutine(MakeAmbient());
    }
    public IEnumerator MakeAmbient()
    {
        while (true)
        {
            if (maxCount > curCount)
                SpawnAmbient();
            yield return new WaitForSeconds(delay);
        }
    }
    public virtual void SpawnAmbient()
    {
        // Picks a random point in a cube of half-width Range around fromPosition; with Range 100,
        // each axis is offset by -100 to 100.
        Vector3 Pos = fromPosition.position + new Vector3(Random.Range(-Range, Range), Random.Range(-Range, Range), Random.Range(-Range, Range));
        GameObject Ambient = (GameObject)Instantiate(ambientSound, Pos, transform.rotation);
        Ambient.SetActive(true);
        curCount++;
    }
}
