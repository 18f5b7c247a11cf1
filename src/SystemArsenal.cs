/*
 * Holds a single public object reference, message, and nothing else.
 */
using UnityEngine;

[System.Serializable]
public class SystemArsenal : MonoBehaviour {

	public GameObject message;
}
