using UnityEngine;

public class DestroyDecalLight : MonoBehaviour {
	
	//This script destroy and lerp light attached to it
	
	public  float TimeDestroy;
	private float initialIntensity;
	private float tracker;
	
	void Start () {
		// Captured once, so the fade always starts from the intensity at Start.
		initialIntensity = light.intensity;
		
		Destroy (gameObject, TimeDestroy);
	}
	
	void Update () {
		light.intensity = Mathf.Lerp (initialIntensity, 0, tracker);
		
		// tracker reaches 1 after TimeDestroy seconds, so the light hits 0 as the object is
		// destroyed. Lerp clamps any overshoot.
		if (tracker < 1)
			tracker += Time.deltaTime / TimeDestroy;
	}
	
	
}
