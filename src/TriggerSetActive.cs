using System;
using UnityEngine;
[System.Serializable]
public class TriggerSetActive : MonoBehaviour
{
	public GameObject[] @object;
	public Boolean activate = true;
	public virtual void OnTriggerEnter ( Collider Player  )
	{
		// The PlayerCar tag also triggers this. Nothing restores the objects on exit, and a null
		// entry stops the loop.
		if (Player.gameObject.tag == "Player" || Player.gameObject.tag == "PlayerCar")
		{
			int index = 0;
			GameObject[] objects = @object;
			int count = objects.Length;
			while (index < count)
			{
				GameObject target = objects[index];
				target.SetActive(activate);
				index++;
			}
		}
	}
}
