/*
 * Moves any collider tagged Player that enters this trigger to the position of TeleportOut.
 */
using UnityEngine;

[System.Serializable]
public class Teleport : MonoBehaviour
{
	public Transform TeleportOut;
	
	public void OnTriggerEnter(Collider Player)
	{
		if(Player.gameObject.tag == "Player")
		{
			Player.gameObject.transform.position = TeleportOut.position;
		}
	}
}
