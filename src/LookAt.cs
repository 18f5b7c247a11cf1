/*
 * Turns this object every frame so that its forward axis points at Target.
 */
using System;
using UnityEngine;

[Serializable]
public class LookAt : MonoBehaviour
{
	public Transform Target;
	
	void Update ()
	{
		this.transform.LookAt(this.Target);
	}
}
