/*
 * Moves this object along one local axis, chosen by axis, at speed units per second.
 */
using UnityEngine;

[System.Serializable]
public class TransformTranslate : MonoBehaviour 
{
	public moveAxis axis = moveAxis.X;
	public float speed = 1f ;
	
	/// <summary>
	/// Multiplying by Time.deltaTime keeps the speed independent of frame rate: a speed of 2 covers
	/// two units each second.
	/// </summary>
	public virtual void Update() 
	{
		if(axis == moveAxis.X)
		{
			transform.Translate(Time.deltaTime * speed, 0, 0, Space.Self);
		}
		if(axis == moveAxis.Y)
		{
			transform.Translate(0, Time.deltaTime * speed, 0, Space.Self);
		}
		if(axis == moveAxis.Z)
		{
			transform.Translate(0, 0, Time.deltaTime * speed, Space.Self);
		}
	}
}
