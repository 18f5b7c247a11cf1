using UnityEngine;

public class DamageTrigger : MonoBehaviour {
	
	//This simple script can deal Damage
	
	public float Damage = 1000;
	
	//Just add it to collider with script that can get Damage from ApplyDamage(float Damage)
	void OnTriggerEnter (Collider other) {
		//Player
		if (other.gameObject.GetComponent<HealthController>()) 
			other.gameObject.SendMessage("PlayerApplyDamage", Damage);
		
		// As in DamageCollision, a HealthController object also gets ApplyDamage if a handler
		// exists up its hierarchy.
		other.gameObject.SendMessageUpwards("ApplyDamage", Damage, SendMessageOptions.DontRequireReceiver);
	}
}
