/*
 * Spawns one rake pickup at a random PickupSpawnPoint 0.1 seconds after start; the copy is
 * activated, so the prefab may be kept inactive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PickupController : MonoBehaviour
{
    public GameObject rakePickup;
    private GameObject[] spawnPoint;

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);
        MakePickup();
    }

    public virtual void MakePickup()
    {
        // With no tagged points the array is empty and indexing it throws.
        spawnPoint = GameObject.FindGameObjectsWithTag("PickupSpawnPoint");
        GameObject theRakePickup;
        theRakePickup = Instantiate(rakePickup, spawnPoint[UnityEngine.Random.Range(0, spawnPoint.Length)].transform.position, rakePickup.transform.rotation);
        theRakePickup.SetActive(true);
    }
}
