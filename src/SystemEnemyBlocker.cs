using UnityEngine;

[System.Serializable]
public class SystemEnemyBlocker : SystemEnemy {

	/// <summary>
	/// Blockers are not in the spawner's curCount, so a kill only pays the 10 resources.
	/// </summary>
	public override void OnDestroy () {
		if (HitPoints <= 0)
			gameDataProgress.GetComponent<ResourceController>().currentResource += 10;
	}
}
