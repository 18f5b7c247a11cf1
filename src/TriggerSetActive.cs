/*
 * When an object tagged Player or PlayerCar enters, every GameObject in @object is set active or
 * inactive according to activate.
 */
using System;
using UnityEngine;
[System.Serializable]
public class TriggerSetActive : MonoBehaviour
{
	public GameObject[] @object;
	public Boolean activate = true;
	public virtual void OnTriggerEnter ( Collider Player  )
	{
		if (Player.gameObject.tag == "Player" || Player.gameObject.tag == "PlayerCar")
		{
			foreach (GameObject target in @object)
			{
				target.SetActive(activate);
			}
		}
	}
}
