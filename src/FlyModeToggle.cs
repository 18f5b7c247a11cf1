/*
 * Sets the player's fly, climb or swim flag, chosen by toggle, every physics step the player stays
 * inside this trigger, and clears it when the player leaves.
 */
using System;
using UnityEngine;

//This script should have "isTrigger" checked on the collider
[Serializable]
public class FlyModeToggle : MonoBehaviour
{
    public modeToggle toggle=modeToggle.Fly;

    //Activate behavior to be fly mode
    void OnTriggerStay(Collider Player)
    {
        // Only objects tagged Player are affected, and they are expected to carry PlayerDynamics.
        if(Player.gameObject.tag=="Player")
        {
            // Each case touches just its own flag, so overlapping zones of different modes can
            // leave several flags set at once.
            if(toggle==modeToggle.Fly) Player.gameObject.GetComponent<PlayerDynamics>().flyMode=true;
            if(toggle==modeToggle.Climb) Player.gameObject.GetComponent<PlayerDynamics>().climbMode=true;
            if(toggle==modeToggle.Swim) Player.gameObject.GetComponent<PlayerDynamics>().swimMode=true;
        }
    }

    void OnTriggerExit(Collider Player)
    {
        if(Player.gameObject.tag=="Player")
        {
            if(toggle==modeToggle.Fly) Player.gameObject.GetComponent<PlayerDynamics>().flyMode=false;
            if(toggle==modeToggle.Climb) Player.gameObject.GetComponent<PlayerDynamics>().climbMode=false;
            if(toggle==modeToggle.Swim) Player.gameObject.GetComponent<PlayerDynamics>().swimMode=false;
        }
    }
}
