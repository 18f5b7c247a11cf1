/*
 * Two members, Clips then Bullets; default(Weapon3AmmoEnum) is Clips.
 */
using UnityEngine;

public enum Weapon3AmmoEnum
{
	Clips,
	Bullets
}
