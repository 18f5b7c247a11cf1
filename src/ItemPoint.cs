/*
 * Destroys this item once the player is farther away than DistanceToDestroy, and lowers the item
 * controller's curCount whenever the item is destroyed for any reason.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemPoint : MonoBehaviour
{
	public Transform Player;
	public ItemController itemController;
	public float DistanceToDestroy = 250f;
	
	void Update ()
	{
		var distance = Vector3.Distance(this.Player.position, this.transform.position);
		
		if (distance > this.DistanceToDestroy)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}
	
	void OnDestroy ()
	{
		this.itemController.curCount--;
	}
}
