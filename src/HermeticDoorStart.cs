/*
 * Plays a one-time door opening when the scene starts. The Start coroutine sets the close target,
 * opens the door with a sound after one second, and freezes movement once duration more seconds
 * have passed. During the first second Update already eases the door toward close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class HermeticDoorStart : MonoBehaviour
{
	public Transform door;
	public Transform open;
	public Transform close;
	private Transform current;
	private float tracker;
	public float duration = 2.5f;
	public AudioSource DoorAudioSource;
	public AudioClip OpenSound;
	private bool canMove = true;
	public virtual IEnumerator  Start ()
	{
		current = close;
		yield return new WaitForSeconds(1);
		DoorOpen();
		yield return new WaitForSeconds(duration);
		// By now tracker has reached about 1, so the door sits at the open pose and further
		// updates are unnecessary.
		canMove = false;
	}
	public virtual void  Update ()
	{
		if (canMove)
		{
			door.position = Vector3.Lerp(door.position, current.position, tracker);
			door.rotation = Quaternion.Lerp(door.rotation, current.rotation, tracker);
			if (tracker < 1)
				tracker += Time.deltaTime / duration;
		}
	}
	public virtual void  DoorOpen ()
	{
		current = open;
		tracker = 0;
		DoorAudioSource.PlayOneShot(OpenSound, 0.5f);
	}
}
