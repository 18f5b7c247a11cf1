/*
 * Marks a point on an AI route: it draws its contact radius in the editor when selected, goes
 * inactive once its AIObject is gone, and deletes itself once its SystemEnemy controller is gone.
 */
using UnityEngine;

[System.Serializable]
public class SystemEnemyWaypoint : MonoBehaviour {
	
	public bool ActivePoint = true;
	public Transform AIObject;
	public int NextNumberPoint;
	public SystemEnemy AIScriptControl;
	public float DistanceToContact = 5.0f;
	public bool LastPoint;
	
	public virtual void OnDrawGizmosSelected () {
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(transform.position, DistanceToContact);
	}
	
	public virtual void Update () {
		if (AIObject == null)
			ActivePoint = false;	
		if (AIScriptControl == null)
			Destroy(gameObject);
	}
}
