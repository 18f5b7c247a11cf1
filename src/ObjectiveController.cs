/*
 * Chooses and spawns a level objective from the progress counter on the GameDataProgress object: a
 * boss on multiples of 10, otherwise a hazard, with an optional key. MakeObjective and MakeKey
 * each place a copy at a random ObjectiveSpawnPoint, and a boss copy gains extra hit points equal
 * to the progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ObjectiveController : MonoBehaviour
{
    private GameObject[] spawnPoint;
    GameObject objective;
    public GameObject objectiveHazard;
    public GameObject objectiveBoss;
    public GameObject key;
    public bool haveKey = true;
    GameObject gameDataProgress;
    int randomNumberKey;

    public virtual IEnumerator Start()
    {
        gameDataProgress = GameObject.FindWithTag("GameDataProgress");
        if (gameDataProgress.GetComponent<GameDataProgress>().currentProgress % 10 != 0)
        {
            objective = objectiveHazard;
        }
        else
        {
            objective = objectiveBoss;
        }
        yield return new WaitForSeconds(0.1f);
        // The key chance applies from progress 25 up, skipping multiples of 5: 27 qualifies, while
        // 30 and 24 do not.
        if (gameDataProgress.GetComponent<GameDataProgress>().currentProgress % 5 != 0 && gameDataProgress.GetComponent<GameDataProgress>().currentProgress >= 25)
        {
            RandomKey();
        }
    }

    public virtual void MakeObjective()
    {
        spawnPoint = GameObject.FindGameObjectsWithTag("ObjectiveSpawnPoint");
        GameObject thisobjective;
        thisobjective = Instantiate(objective, spawnPoint[UnityEngine.Random.Range(0, spawnPoint.Length)].transform.position, objective.transform.rotation);
        thisobjective.SetActive(true);
        if (thisobjective.GetComponent<BossEnemy>())
        {
            // For example, a boss prefab with 100 hit points spawned at progress 20 ends up with
            // 120.
            thisobjective.GetComponent<BossEnemy>().HitPoints = thisobjective.GetComponent<BossEnemy>().HitPoints + gameDataProgress.GetComponent<GameDataProgress>().currentProgress;
        }
    }

    public virtual void RandomKey()
    {
        // The integer Range excludes its upper bound, so this yields 1 or 2 and a key appears half
        // the time.
        randomNumberKey = UnityEngine.Random.Range(1, 3);
        if (randomNumberKey == 1)
        {
            MakeKey();
        }
    }

    public virtual void MakeKey()
    {
        spawnPoint = GameObject.FindGameObjectsWithTag("ObjectiveSpawnPoint");
        GameObject keyClone = Instantiate(key, spawnPoint[UnityEngine.Random.Range(0, spawnPoint.Length)].transform.position, key.transform.rotation);
        keyClone.SetActive(true);
        haveKey = false;
    }
}
