/*
 * Makes a shark egg the player collects with Use while inside its trigger, alive and in control;
 * collecting adds one to the QuestTaker's sharkEgg count and destroys Pickup. Start runs as a
 * coroutine, so an egg left uncollected for 10 seconds spawns DestroyFX at its own position and
 * rotation and destroys Pickup anyway.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PickupSharkEgg : MonoBehaviour
{
	
	public bool canInput = true;
	
	public GameObject Pickup;
	
	public bool inTrigger;
	
	private GameObject player;
	
	public Font font;

	private float fontSize;
	
	public Transform DestroyFX;
	
	// Use this for initialization
	public IEnumerator Start ()
	{
		player = GameObject.FindWithTag("Player");
		
		// Scaled time, so the 10-second countdown halts while Time.timeScale is 0.
		yield return new WaitForSeconds(10);
		
		Instantiate(DestroyFX,transform.position,transform.rotation);
		
		Destroy(Pickup);
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if(Time.timeScale != 0)
		{

		//System Input
		if(Time.timeScale != 0)
		{
		if(canInput && Time.timeScale != 0)
		{
			if(inTrigger)
			{
				if(Input.GetButtonDown("Use"))
				{
					//Play ObjectiveUse Stuff
					if(player.GetComponent<HealthController>().HitPoints>0 && player.GetComponent<PlayerMouseLook>().canControl)
					AddEgg();
				}
			}
		}
		}
		}
	}
	
	public void AddEgg ()
	{
		player.GetComponent<QuestTaker>().sharkEgg = player.GetComponent<QuestTaker>().sharkEgg+1;
		Destroy(Pickup);
	}

	/// <summary>
	/// Only colliders on objects tagged Player count; anything else entering never shows the
	/// prompt.
	/// </summary>
	public void OnTriggerEnter (Collider Player)
	{
		if(Player.gameObject.tag == "Player")
		{
			inTrigger = true;
		}
	}

	public void OnTriggerExit (Collider Player)
	{
		if(Player.gameObject.tag == "Player")
		{
			inTrigger = false;	
		}
	}
	
	//Drawing GUI
	public void OnGUI()
	{
		if(Time.timeScale != 0)
		{
		if(inTrigger)
		{
			if(player.GetComponent<HealthController>().HitPoints>0 && player.GetComponent<PlayerMouseLook>().canControl)
			{
				// Integer division first: a 1280-wide screen gives 1280/50 = 25.
				fontSize = Mathf.RoundToInt(Screen.width/50);
				//GUI Display Order to show above others set to 1
				GUI.depth = 1;
				
				//Text Opacity to 1 for full opacity
				float alpha = 1;
			    Color txt = GUI.color;
			    txt.a = alpha;
			    GUI.color = txt;
				
				GUI.skin.font = font;
				GUI.skin.label.fontSize = (int)fontSize;
				GUI.skin.label.alignment = TextAnchor.UpperCenter;
				
				//Printing Lables
				GUI.Label(new Rect(0,Screen.height-(Screen.height/8),Screen.width,Screen.height), "Press E to pickup egg");
			}
		}
		}
	}
}
