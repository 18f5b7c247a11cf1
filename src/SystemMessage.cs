/*
 * Holds one public object reference, arsenal, and nothing else.
 */
using UnityEngine;

[System.Serializable]
public class SystemMessage : MonoBehaviour {

	public GameObject arsenal;
}
