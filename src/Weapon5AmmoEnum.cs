/*
 * Two values, Clips and Bullets, with Clips as the zero default.
 */
using UnityEngine;

public enum Weapon5AmmoEnum
{
	Clips,
	Bullets
}
