using UnityEngine;

/// <summary>
/// The name and text of one player message, read by TriggerKojimaMessage.
/// </summary>
[System.Serializable]
public class MessageString : MonoBehaviour {

	public string playerName;
	public string playerMessage;
}
