/*
 * An enemy projectile that, when it hits anything, lowers the hit object's PlayerDynamics speed by
 * Damage, spawns Effect and destroys itself. If it hits nothing, it spawns Effect and disappears
 * after LifeTime seconds without dealing damage.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyBullet : MonoBehaviour {
	public float Damage = 1;
	public GameObject Effect;
	public float LifeTime = 10;
	
	public IEnumerator Start () {
		yield return new WaitForSeconds (LifeTime);
		Instantiate(Effect, transform.position, transform.rotation);
		Destroy(gameObject);
	}

	/// <summary>
	/// Objects without a PlayerDynamics component are left unchanged.
	/// </summary>
	public void NormalDamage(Collision collision) {
		if (collision.gameObject.GetComponent<PlayerDynamics>())
			collision.gameObject.GetComponent<PlayerDynamics>().playerSpeed = collision.gameObject.GetComponent<PlayerDynamics>().playerSpeed-Damage;
	}
	
	
	public void OnCollisionEnter(Collision collision) {		
		NormalDamage(collision);
		Instantiate(Effect, transform.position, transform.rotation);
		Destroy(gameObject);
	}
	
	
}
