/*
 * X, Y and Z declared on one line, numbered 0 to 2.
 */
using UnityEngine;

public enum rotAxis
{
	X,Y,Z
}
