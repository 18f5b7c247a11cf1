/*
 * Clips (0) and Bullets (1); an unset field of this type reads as Clips.
 */
using UnityEngine;

public enum Weapon4AmmoEnum
{
	Clips,
	Bullets
}
