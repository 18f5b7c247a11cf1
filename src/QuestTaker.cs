using UnityEngine;

/// <summary>
/// The player's quest state, set by the pickups and read by PickupMonolithComplete.
/// </summary>
[System.Serializable]
public class QuestTaker : MonoBehaviour {

	public int sharkEgg;
	public bool hasMonolith;
	public bool completeQuest2;
}
