/*
 * Holds two public object references, message and arsenal, only.
 */
using UnityEngine;

[System.Serializable]
public class SystemStore : MonoBehaviour {

	public GameObject message;
	public GameObject arsenal;
}
