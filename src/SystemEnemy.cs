using UnityEngine;

[System.Serializable]
public class SystemEnemy : MonoBehaviour {

	public int HitPoints = 10;
	protected GameObject gameDataProgress;
	private GameObject EnemySpawner;

	public virtual void Start () {
		gameDataProgress = GameObject.FindWithTag("GameDataProgress");
		EnemySpawner = GameObject.FindWithTag("EnemySpawner");
	}

	public virtual void ApplyDamage (float Damage) {
		// The result is truncated to an int, so 10 - 2.5 leaves 7.
		HitPoints = (int)(HitPoints - Damage);
		if (HitPoints <= 0) Destroy(gameObject);
	}

	/// <summary>
	/// OnDestroy also runs when the scene unloads; only a kill pays the 10 resources and frees its
	/// place in the spawner's count.
	/// </summary>
	public virtual void OnDestroy () {
		if (HitPoints <= 0) {
			gameDataProgress.GetComponent<ResourceController>().currentResource += 10;
			EnemySpawner.GetComponent<EnemyController>().curCount -= 1;
		}
	}
}
