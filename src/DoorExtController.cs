/*
 * Opens a linked door when a matching object enters this trigger and closes it when one leaves.
 * Player mode reacts to the Player tag, Rover to PlayerCar, and Both to either. Any matching exit
 * closes the door, so if two matching objects are inside, the door closes as soon as one leaves.
 */
using UnityEngine;

public class DoorExtController : MonoBehaviour {
	
	public DoorController doorController;
	public DoorTrigger trigger = DoorTrigger.Player;
	
	void OnTriggerEnter (Collider Player) {
		if (trigger ==  DoorTrigger.Player && Player.gameObject.tag == "Player") 
			doorController.DoorOpen();
			
		if (trigger == DoorTrigger.Rover && Player.gameObject.tag == "PlayerCar")
			doorController.DoorOpen();
			
		if (trigger == DoorTrigger.Both)
			if (Player.gameObject.tag == "Player" || Player.gameObject.tag == "PlayerCar")
				doorController.DoorOpen();
	}
	
	void OnTriggerExit (Collider Player) {
		if (trigger == DoorTrigger.Player && Player.gameObject.tag == "Player") 
			doorController.DoorClose();
			
		if (trigger == DoorTrigger.Rover && Player.gameObject.tag == "PlayerCar")
			doorController.DoorClose();
			
		if (trigger == DoorTrigger.Both)
			if (Player.gameObject.tag == "Player" || Player.gameObject.tag == "PlayerCar")
				doorController.DoorClose();
	}
}
