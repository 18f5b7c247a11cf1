using UnityEngine;

/// <summary>
/// Resources earned by kills (10 each), read by EnemyController to decide when blockers appear.
/// </summary>
[System.Serializable]
public class ResourceController : MonoBehaviour {

	public int currentResource;
}
