using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using UnityEngine;

/// <summary>
/// Player messages left in the level. A message travels as one line of plain text, its position,
/// the player's name and the text separated by tabs, to and from the message server at serverUrl
/// over HTTP. A request that fails leaves the level as it is; the next call tries again.
/// </summary>
[Serializable]
public class KojimaFeature : MonoBehaviour {

	public string playerName = "PLAYER";
	public string serverUrl = "http://localhost:8080/";
	// A copy of this object (TriggerKojimaMessage, its collider and a MessageString) is placed for
	// each message.
	public GameObject messageObject;
	private List<string> receivedMessages = new List<string>();
	private List<string> placedMessages = new List<string>();
	private static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(2) };

	public string InputFromPlayer (Vector3 position, string name, string message) {
		return string.Join("\t", position.x.ToString(CultureInfo.InvariantCulture), position.y.ToString(CultureInfo.InvariantCulture),
			position.z.ToString(CultureInfo.InvariantCulture), Clean(name), Clean(message));
	}

	string Clean (string text) {
		return text.Replace('\t', ' ').Replace('\n', ' ').Replace('\r', ' ');
	}

	public void SendDataToServer (string record) {
		try {
			client.PostAsync(serverUrl + "messages", new StringContent(record)).Result.EnsureSuccessStatusCode();
		} catch (Exception e) {
			Debug.Log("message not sent: " + e.Message);
		}
	}

	public void CreatePlayersObject (string record) {
		string[] parts = record.Split('\t');
		Vector3 position = new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
		GameObject message = (GameObject)Instantiate(messageObject, position, Quaternion.identity);
		message.GetComponent<MessageString>().playerName = parts[3];
		message.GetComponent<MessageString>().playerMessage = parts[4];
		message.SetActive(true);
		placedMessages.Add(record);
	}

	/// <summary>
	/// Keeps up to count of the newest messages on the server.
	/// </summary>
	public void ReceiveMoreDataToClientAndInit (int count) {
		try {
			string answer = client.GetStringAsync(serverUrl + "messages?count=" + count).Result;
			receivedMessages = new List<string>(answer.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
			receivedMessages.RemoveAll(record => record.Split('\t').Length != 5);
		} catch (Exception e) {
			Debug.Log("messages not received: " + e.Message);
		}
	}

	/// <summary>
	/// Places each received message that is not in the level yet.
	/// </summary>
	public void InitPlayersObjectsOnLevel () {
		foreach (string record in receivedMessages.ToArray()) {
			if (!placedMessages.Contains(record))
				CreatePlayersObject(record);
		}
	}
}
