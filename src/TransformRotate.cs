/*
 * Spins this object around one local axis, chosen by axis, at speed degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class TransformRotate : MonoBehaviour 
{
	public twistAxis axis = twistAxis.X;
	public float speed = 1f;
	
	/// <summary>
	/// Multiplying by Time.deltaTime ties the rate to time rather than frames: a speed of 90 makes
	/// a quarter turn per second.
	/// </summary>
	public virtual void Update() 
	{
		if(axis == twistAxis.X)
		{
			transform.Rotate(Time.deltaTime * speed, 0, 0, Space.Self);
		}
		if(axis == twistAxis.Y)
		{
			transform.Rotate(0, Time.deltaTime * speed, 0, Space.Self);
		}
		if(axis == twistAxis.Z)
		{
			transform.Rotate(0, 0, Time.deltaTime * speed, Space.Self);
		}
	}
}
