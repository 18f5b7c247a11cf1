using UnityEngine;

/// <summary>
/// The key that ObjectiveController.MakeKey places: Use inside its trigger gives the
/// ObjectiveController its key back, which unlocks the hermetic door, and removes the key.
/// </summary>
[System.Serializable]
public class PickupKey : MonoBehaviour
{
    public bool inTrigger = false;
    GameObject objectiveSpawner;

    public virtual void Start()
    {
        objectiveSpawner = GameObject.FindWithTag("ObjectiveSpawner");
    }

    public virtual void Update()
    {
        if (Time.timeScale != 0 && inTrigger && Input.GetButtonDown("Use"))
        {
            objectiveSpawner.GetComponent<ObjectiveController>().haveKey = true;
            Destroy(gameObject);
        }
    }

    public virtual void OnTriggerEnter(Collider Player)
    {
        if (Player.gameObject.tag == "Player")
        {
            inTrigger = true;
        }
    }

    public virtual void OnTriggerExit(Collider Player)
    {
        if (Player.gameObject.tag == "Player")
        {
            inTrigger = false;
        }
    }
}
