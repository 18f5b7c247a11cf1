/*
 * Scrolls the renderer's bump map vertically and fades _BumpAmt from 128 to 0 over duration
 * seconds, after which the object is destroyed.
 */
using UnityEngine;

public class WaterScreen : MonoBehaviour {

	public Renderer Screen;
	public float duration=1;
	float tracker = 0;
	public float speed = 0.1f;

	public void Start () {
		Destroy (this.gameObject, duration);
	}
	
	public void Update (){
		float timeTrack = Time.time;
		float offset = Mathf.Repeat(timeTrack * speed, 1);
		Screen.material.SetTextureOffset("_BumpMap", new Vector2(0, offset));
		Screen.material.SetFloat("_BumpAmt", Mathf.Lerp(128, 0, tracker));
		// With duration 1, tracker reaches 1 after about one second.
		if (tracker < 1) tracker += Time.deltaTime / duration;
	}
}
