using UnityEngine;

public class DamageCollision : MonoBehaviour {
	
	//This simple script can deal Damage
	
	public float Damage = 1000;
	
	//Just add it to collider with script that can get Damage from ApplyDamage(float Damage)
	void NormalDamage (Collision collision) {
		//Player
		if (collision.gameObject.GetComponent<HealthController>()) 
			collision.gameObject.SendMessage("PlayerApplyDamage", Damage);
		
		// Reaches this object and its parents, with no error if nothing handles it. A player can
		// therefore get both messages.
		collision.gameObject.SendMessageUpwards("ApplyDamage", Damage, SendMessageOptions.DontRequireReceiver);
	}
	
	void OnCollisionEnter (Collision collision) {
		NormalDamage(collision);
	}
}
