/*
 * Gives the object a random start velocity with each axis from -10 to 9, then shows the hidden
 * screen and plays a random clip on any collision faster than 1 unit per second.
 */
using UnityEngine;

public class DeadScreen : MonoBehaviour {
	
	public Renderer Screen;
	public AudioClip[] Sound;
	public float Volume = 1f;
	
	void Start () {
		Screen.enabled = false;
		
		rigidbody.velocity = new Vector3 (Random.Range (-10, 10), Random.Range (-10, 10), Random.Range(-10,10));
	}
	
	void OnCollisionEnter (Collision Hit) {
		if (rigidbody.velocity.magnitude > 1) {
			Screen.enabled = true;	
			
			//Audio
			audio.PlayOneShot(Sound[Random.Range(0, Sound.Length)], Volume);
		}
	}
}
