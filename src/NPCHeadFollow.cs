/*
 * Turns an NPC's head toward the main camera when the player is within distanceToActive and inside
 * a cone of fieldOfView degrees around the neck's forward axis. Outside that cone it eases the
 * head back to the world rotation captured in Start.
 */
using System;
using UnityEngine;

[System.Serializable]
public class NPCHeadFollow : MonoBehaviour
{
    public float distanceToActive = 5;
    public Transform neck;
    public Transform head;
    public float fieldOfView = 60;
    public float lookSpeed = 2.5f;
    GameObject Player;
    GameObject playerCamera;
    Quaternion defaultRotation;

    public virtual void Start()
    {
        Player = GameObject.FindWithTag("Player");
        playerCamera = GameObject.FindWithTag("MainCamera");
        defaultRotation = head.rotation;
    }

    public virtual void Update()
    {
        float distance = Vector3.Distance(transform.position, Player.transform.position);
        // Beyond range the head is left where it is, not reset.
        if (!(distance >= distanceToActive))
        {
            Vector3 towards = Player.transform.position - neck.position;
            Vector3 forward = neck.forward;
            float offsetAngle = Vector3.Angle(towards, forward);
            // Vector3.Angle returns 0 to 180, so a fieldOfView of 60 gives a 120-degree cone.
            if (!(offsetAngle >= fieldOfView))
            {
                head.rotation = Quaternion.Slerp(head.rotation, Quaternion.LookRotation(playerCamera.transform.position - head.position), lookSpeed * Time.deltaTime);
            }
            else
            {
                head.rotation = Quaternion.Slerp(head.rotation, defaultRotation, lookSpeed * Time.deltaTime);
            }
        }
    }
}
