/*
 * Three values, Fly, Climb and Swim, numbered 0 to 2.
 */
using UnityEngine;

public enum modeToggle
{
	Fly,
	Climb,
	Swim
}
