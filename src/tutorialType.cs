/*
 * Two values, Map (0, the default) and NoWeapon (1).
 */
using UnityEngine;

public enum tutorialType
{
	Map,
	NoWeapon
}
