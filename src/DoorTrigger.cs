/*
 * Three values, Player, Rover and Both, numbered 0 to 2.
 */
using UnityEngine;

public enum DoorTrigger
{
	Player,
	Rover,
	Both
}
