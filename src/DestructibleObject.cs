using UnityEngine;

public class DestructibleObject : MonoBehaviour {
	
	//This simple script, its destructable object. After 0HP object destroyed and make a model
	
	public int HitPoints = 100;
	public Transform DeadModel;
	public AudioSource audioSource;
	public AudioClip[] Sound;
	public float Volume = 1f;
	
	/// <summary>
	/// Sound needs at least one clip, since every hit plays one.
	/// </summary>
	void ApplyDamage (float Damage) {
		// Damage is truncated to int: 100 - 33.7 leaves 66.
		HitPoints = (int)(HitPoints - Damage);
		
		//Audio
		audioSource.PlayOneShot(Sound[Random.Range(0, Sound.Length)], Volume);
		
		if (HitPoints <= 0)
			Destroy(gameObject);
	}
	
	void OnDestroy () {
		// OnDestroy also runs on scene unload. The HitPoints check limits the dead model to kills.
		if (HitPoints <= 0)
			Instantiate (DeadModel, transform.position, transform.rotation);
	}
}
