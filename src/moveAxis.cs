/*
 * Three axis values, X, Y and Z, numbered 0 to 2.
 */
using UnityEngine;

public enum moveAxis
{
	X,
	Y,
	Z
}
