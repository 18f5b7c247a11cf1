/*
 * An enemy bomb that explodes after LifeTime seconds, on any collision while CollisionTrigger is
 * set, or when its hit points are shot down to zero. Every explosion path runs ExplosionDamage,
 * which damages and pushes the colliders found in the layer-filtered radius.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyBomb : MonoBehaviour {
	public float HitPoints = 1;
	public float Damage = 25;
	public float ExplosionRadius = 10;
	public float ExplosionForce = 1000;
	public LayerMask Layer;
	public GameObject Effect;
	public float LifeTime = 10;
	public bool CollisionTrigger = true;
	
	public IEnumerator Start () {
		yield return new WaitForSeconds (LifeTime);
		ExplosionDamage();
		Instantiate(Effect, transform.position, transform.rotation);
		Destroy(gameObject);
	}
	
	public void ExplosionDamage() {
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, ExplosionRadius, Layer);
		for (int i = 0; i < hitColliders.Length; i++) {
			Collider hitCollider = hitColliders[i];
			// Objects that have a HealthController also receive PlayerApplyDamage. Every hit
			// collider, with or without one, gets ApplyDamage sent up its hierarchy.
			if (hitCollider.gameObject.GetComponent<HealthController>())
				hitCollider.gameObject.SendMessage("PlayerApplyDamage", Damage);
			hitCollider.gameObject.SendMessageUpwards("ApplyDamage", Damage, SendMessageOptions.DontRequireReceiver);
			if (hitCollider.rigidbody)
				hitCollider.rigidbody.AddExplosionForce(ExplosionForce, transform.position, ExplosionRadius, 3.0f);
		}		
	}
	
	/// <summary>
	/// At zero or below, this only destroys the bomb; the explosion and its effect then come from
	/// OnDestroy.
	/// </summary>
	public void ApplyDamage(float Damage) {
		HitPoints -= Damage;
		if (!(HitPoints > 0))
			Destroy(gameObject);
	}
		
    public void OnCollisionEnter(Collision collision) {
    	if (CollisionTrigger) {
			ExplosionDamage();
			Instantiate(Effect, transform.position, transform.rotation);
			Destroy(gameObject);
    	}
	}
	
	/// <summary>
	/// The timer and collision paths explode before they call Destroy, so while hit points remain
	/// this does not repeat their explosion.
	/// </summary>
	public void OnDestroy() {
		if (!(HitPoints > 0)) {
			ExplosionDamage();
			Instantiate(Effect, transform.position, transform.rotation);
		}
	}

}
