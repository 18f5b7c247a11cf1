using System;
using UnityEngine;

[Serializable]
public class GameDataProgressWaypoint : MonoBehaviour
{
    //Assign these in editor
    //Boolean to allow/disallow player to interact with trigger
    public bool canInput=true;
    //Reference to gamedata as these should all point to it
    public GameDataProgress gameDataProgress;
    //Boolean to decide if player needs to hit the button to get the new data or not
    public bool needUse=false;
    //Save data as progress, this determines the rest of the game dynamics
    public int currentProgress;
    //Add a reference to the next waypoint
    public GameObject nextWaypoint;

    public bool inTrigger;

    void Update()
    {
        // Use-button activation applies only when needUse is set; otherwise entering the trigger
        // activates it.
        if(Time.timeScale!=0 && canInput && Time.timeScale!=0 && inTrigger && Input.GetButtonDown("Use") && needUse) ActivateWaypoint();
    }

    void OnTriggerEnter(Collider Player)
    {
        if(Player.gameObject.tag=="Player")
        {
            inTrigger=true;
            if(canInput && !needUse) ActivateWaypoint();
        }
    }

    void OnTriggerExit(Collider Player)
    {
        if(Player.gameObject.tag=="Player")
        {
            inTrigger=false;
        }
    }

    public void ActivateWaypoint()
    {
        // Cleared first so this waypoint activates only once.
        canInput=false;
        //Change this waypoint to the value it is assigned
        gameDataProgress.currentProgress=currentProgress;
        //Deactivate UI
        gameObject.GetComponent<UIMarker>().canShow=false;
        // A null next waypoint ends the chain.
        if(nextWaypoint!=null)
        {
            //Activate next waypoint's controls
            nextWaypoint.GetComponent<GameDataProgressWaypoint>().canInput=true;
            //Activate next waypoint's UI
            nextWaypoint.GetComponent<UIMarker>().canShow=true;
            // The music trigger is optional on the next waypoint.
            if(nextWaypoint.GetComponent<TriggerMusicPlay>())
            {
                //Activate next waypoint's music trigger thing
                nextWaypoint.GetComponent<TriggerMusicPlay>().canInput=true;
                nextWaypoint.GetComponent<TriggerMusicPlay>().canPlay=true;
            }
        }
    }
}
