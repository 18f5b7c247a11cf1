/*
 * A damageable objective that, once its hit points reach zero, advances the spawner's event
 * counter, calls EventOff and leaves a dead model in its place.
 */
using UnityEngine;

public class DestructibleObjective : MonoBehaviour {
	
	private GameObject enemySpawner;
	public int HitPoints = 100;
	public Transform DeadModel;
	private GameObject[] eventFX;
	
	void Start () {
		enemySpawner = GameObject.FindWithTag("EnemySpawner");
	}
	
	void ApplyDamage (float Damage) {
		HitPoints = (int)(HitPoints - Damage);
		
		if (HitPoints <= 0)
			Destroy(gameObject);
	}
	
	/// <summary>
	/// The HitPoints check stops these effects when the object is destroyed for another reason,
	/// such as a scene unload.
	/// </summary>
	void OnDestroy () {
		if (HitPoints <= 0) {
			enemySpawner.GetComponent<EventController>().currentEvent = enemySpawner.GetComponent<EventController>().currentEvent + 1;
			enemySpawner.GetComponent<EventController>().EventOff();
			
			Instantiate (DeadModel, transform.position, transform.rotation);
		}
	}
}
