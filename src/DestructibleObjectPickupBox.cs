using UnityEngine;

public class DestructibleObjectPickupBox : MonoBehaviour {
	
	//This simple script, its destructable object. After 0HP object destroyed and make a model
	
	public GameObject[] Pickup;
	public int HitPoints = 10;
	
	void ApplyDamage (float Damage) {
		HitPoints = (int)(HitPoints - Damage);
		
		if (HitPoints <= 0)
			Destroy(gameObject);
	}
	
	void OnDestroy () {
		// The HP check keeps scene unloads from spawning a pickup.
		if (HitPoints <= 0) {
			GameObject clone;
			// Pickup must not be empty. SetActive lets inactive templates be used.
			clone = (GameObject) Instantiate (Pickup [Random.Range (0, Pickup.Length)], transform.position, transform.rotation);
			clone.SetActive(true);
		}
	}
}
