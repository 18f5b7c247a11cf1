/*
 * Orbits this transform around a target with the mouse. Accumulated yaw and pitch build a
 * rotation, the scroll wheel changes the distance, and the position is placed that far behind the
 * target along the rotation. Input is ignored while canControl is false.
 */
using System;
using UnityEngine;

[Serializable]
public class MouseOrbit : MonoBehaviour {

	public bool canControl = true;
	public Transform target;
	public float distance = 10f; 
	public float xSpeed = 10f; 
	public float ySpeed = 10f; 
	public int yMinLimit = -60;
	public int yMaxLimit = 60;
	public int distanceMin = 5;
	public int distanceMax = 25;
	
	public float inputX;
	public float inputY;
	
	void Start() {
		var angles = transform.eulerAngles;
		// Seeding from the current angles keeps the first frame from snapping to zero rotation.
		inputX = angles.y;
		inputY = angles.x;
	}
	
	void Update() {
		if (canControl) {
			inputX += Input.GetAxis("Mouse X") * xSpeed;
			// Subtracted so that moving the mouse up lowers the pitch angle and tilts the view up.
			inputY -= Input.GetAxis("Mouse Y") * ySpeed;
			inputY = ClampAngle(inputY, yMinLimit, yMaxLimit);
			
			Quaternion rotation = Quaternion.Euler(inputY, inputX, 0);
				
	    	// Scroll is scaled by 25, e.g. distance 10 with scroll 0.1 gives 7.5, then clamped to
	    	// 5 through 25.
	    	distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * 25, distanceMin, distanceMax);
	   
	    	// Offsetting by -distance on the rotated forward axis puts the camera behind the
	    	// target, facing it.
	    	Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
	    	
	    	transform.rotation = rotation;
	    	transform.position = position;
	    }
	}
	
	/// <summary>
	/// Wraps by one turn at most, then clamps: 370 becomes 10, and -400 becomes -40 and is then
	/// clamped to the given range.
	/// </summary>
	public static float ClampAngle (float angle, float min, float max) {
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp(angle, min, max);
	}
}
