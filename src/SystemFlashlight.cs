/*
 * Toggles a light on the Flashlight button and plays the matching on or off clip, ignoring input
 * while paused or while canInput is off.
 */
using UnityEngine;

[System.Serializable]
public class SystemFlashlight : MonoBehaviour {
	
	public bool canInput = true;
	public Light flashlight;
	public AudioSource LightAudioSource;
	public AudioClip OnSound;
	public AudioClip OffSound;
	private float rate = 0.1f;
	private float nextTime = 0.0f;
	
	public virtual void Update () {
		
		// nextTime becomes the press time plus rate, and this test adds rate again, so presses
		// must be more than 0.2 seconds apart.
		if (Time.timeScale != 0 && canInput && Input.GetButtonDown("Flashlight") && Time.time > nextTime + rate) {
			nextTime = Time.time;
			flashlight.enabled = !flashlight.enabled;
			if (flashlight.enabled)
				LightAudioSource.PlayOneShot(OnSound, 0.5f);
			else
				LightAudioSource.PlayOneShot(OffSound, 0.5f);
			nextTime += rate;
		}
	}
}
