/*
 * At start, turns this object once by a random whole number of degrees from 0 to 359 around the
 * chosen local axis.
 */
using UnityEngine;

[System.Serializable]
public class TransformRotateRandom : MonoBehaviour
{
	public rotAxis axis = rotAxis.X;
	
	public virtual void Start() 
	{
		if(axis == rotAxis.X)
		{
			// Integer Random.Range excludes 360, so a full turn is never picked.
			transform.Rotate(Random.Range(0, 360), 0, 0, Space.Self);
		}
		if(axis == rotAxis.Y)
		{
			transform.Rotate(0, Random.Range(0, 360), 0, Space.Self);
		}
		if(axis == rotAxis.Z)
		{
			transform.Rotate(0, 0, Random.Range(0, 360), Space.Self);
		}
	}
}
