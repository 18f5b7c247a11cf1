/*
 * When an object tagged Player enters this trigger, its CharacterMotor movement velocity is
 * replaced by the configured vector.
 */
using System;
using UnityEngine;

[Serializable]
public class JumpPad : MonoBehaviour
{
	public Vector3 velocity_direction;
	
	void OnTriggerEnter (Collider Player)
	{
		if (Player.gameObject.tag == "Player")
		{
			Player.gameObject.GetComponent<CharacterMotor>().movement.velocity = this.velocity_direction;
		}
	}
}
