/*
 * Clips and Bullets, where Clips is 0 and the default value.
 */
using UnityEngine;

public enum Weapon2AmmoEnum
{
	Clips,
	Bullets
}
