/*
 * Fades the tint of an additive particle material from opaque to transparent over duration seconds
 * and destroys the object at the end.
 */
using UnityEngine;

public class DestroyDecalParticleAdditive : MonoBehaviour {

	//This script destroy and lerp particle color attached to it
	
	public float duration = 1;
	public int colorR;
	public int colorG = 150;
	public int colorB = 255;
	private float tracker;
	private float colorAlpha;
	private Color colorDuration;
	
	void Start () {
		Destroy (gameObject, duration);
	}
	
	void Update () {
		// The color is built before the alpha is updated, so each frame uses the previous frame's
		// alpha, and the first frame, with alpha at 0, is fully transparent.
		colorDuration = new Color32 ((byte)colorR, (byte)colorG, (byte)colorB, (byte)colorAlpha);
		gameObject.renderer.material.SetColor("_TintColor", colorDuration);
		colorAlpha = Mathf.Lerp (255, 0, tracker);
		
		
		if (tracker < 1)
			tracker += Time.deltaTime / duration;
	}
}
