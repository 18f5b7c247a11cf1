/*
 * Two values, Clips (0, the default) and Bullets (1).
 */
using UnityEngine;

public enum Weapon1AmmoEnum
{
	Clips,
	Bullets
}
