/*
 * Resets this object's world rotation to identity every frame, so it never keeps a rotation
 * inherited from its parent.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TransformFreezeRotation : MonoBehaviour
{	
	public virtual void Update ()
	{
		transform.rotation = Quaternion.identity;
	}
}
