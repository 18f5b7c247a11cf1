/*
 * Makes the object lag behind the mouse: mouse deltas add up into clamped totals, smoothed
 * rotation values chase those totals, and the local rotation eases toward the matching Euler
 * angles each frame. InverseDelay flips the sign on both axes.
 */
using UnityEngine;

public class DelayWeapon : MonoBehaviour {
	
	public bool InverseDelay = false;
	
	public float InputMouseXMinLimit;
	public float InputMouseXMaxLimit;
	public float InputMouseYMinLimit;
	public float InputMouseYMaxLimit;
	public float SmoothRotation = 10;
	public float SmoothDelay = 10;
	[HideInInspector] public float InputMouseX;
	[HideInInspector] public float InputMouseY;
	[HideInInspector] public float XRotation;
	[HideInInspector] public float YRotation;
	
	void Update () {
		InputMouseX += Input.GetAxis("Mouse X");
		XRotation = Mathf.Lerp (XRotation, InputMouseX, Time.deltaTime * SmoothRotation);
		
		InputMouseY += Input.GetAxis("Mouse Y");
		YRotation = Mathf.Lerp (YRotation, InputMouseY, Time.deltaTime * SmoothRotation);
		
		//Limit
		InputMouseX = Mathf.Clamp (InputMouseX, InputMouseXMinLimit, InputMouseXMaxLimit);
		InputMouseY = Mathf.Clamp (InputMouseY, InputMouseYMinLimit, InputMouseYMaxLimit);
		
		if (InverseDelay) {
			Quaternion Rotation = Quaternion.Euler (0 + YRotation, 0 - XRotation, 0);
			transform.localRotation = Quaternion.Lerp (transform.localRotation, Rotation, Time.deltaTime * SmoothDelay);
		} else {
			Quaternion Rotation = Quaternion.Euler (0 - YRotation, 0 + XRotation, 0);
			transform.localRotation = Quaternion.Lerp (transform.localRotation, Rotation, Time.deltaTime * SmoothDelay);
		}
	}
}
