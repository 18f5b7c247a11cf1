/*
 * Shows every object in @object while a collider tagged Player is inside this trigger, and hides
 * them again when it leaves.
 */
using UnityEngine;

[System.Serializable]
public class TriggerCrater : MonoBehaviour
{
	public GameObject[] @object;
	
	public void OnTriggerEnter(Collider Player)
	{
		if(Player.gameObject.tag == "Player")
		{
			foreach(GameObject g in @object)
			{
				g.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Leaving deactivates the same objects that entering activated.
	/// </summary>
	public void OnTriggerExit(Collider Player)
	{
		if(Player.gameObject.tag == "Player")
		{
			foreach(GameObject g in @object)
			{
				g.SetActive(false);
			}
		}
	}
}
