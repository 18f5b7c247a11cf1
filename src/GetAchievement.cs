/*
 * Looks up the Achievements-tagged object on start and keeps it in a private field.
 */
using UnityEngine;

public class GetAchievement : MonoBehaviour {

    GameObject achievements;

    public void Start()
    {
        achievements = GameObject.FindWithTag("Achievements");
    }
}
