/*
 * X, Y and Z, numbered 0 to 2; X is the default.
 */
using UnityEngine;

public enum twistAxis
{
	X, Y, Z
}
