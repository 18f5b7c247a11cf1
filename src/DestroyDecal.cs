using UnityEngine;

public class DestroyDecal : MonoBehaviour {
	
	//This script destroy any curved decal
	
	public  float TimeDestroy;
	
	void Start () {
		// TimeDestroy is in seconds. A value of 0 removes the object at the end of this frame.
		Destroy (gameObject, TimeDestroy);
	}
}
