/*
 * Lets the player put the carried monolith back by pressing Use while standing in this object's
 * trigger, alive, in control and holding it. The trigger callbacks keep inTrigger current, Update
 * and OnGUI both depend on it, and RemoveMonolith shows the placed monolith, updates the player
 * and destroys Pickup a minute later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PickupMonolithComplete : MonoBehaviour
{
	
	public bool canInput = true;
	
	public GameObject Pickup;
	
	public bool inTrigger;
	
	private GameObject player;
	
	public Font font;

	private float fontSize;
	
	public GameObject monolith;
	
	// Use this for initialization
	public void Start ()
	{
		// Cached once; Update and OnGUI dereference it every frame, so an object tagged Player
		// must exist when Start runs.
		player = GameObject.FindWithTag("Player");
		
		monolith.SetActive(false);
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
				// Requiring hasMonolith means the coroutine cannot start twice, because
				// RemoveMonolith clears that flag at once.
				if(Input.GetButtonDown("Use"))
				{
					//Play ObjectiveUse Stuff
					if(player.GetComponent<HealthController>().HitPoints>0 && player.GetComponent<PlayerMouseLook>().canControl && player.GetComponent<QuestTaker>().hasMonolith)
					StartCoroutine(RemoveMonolith());
				}
			}
		}
		}
		}
	}
	
	public IEnumerator RemoveMonolith ()
	{
		player.GetComponent<PlayerDynamics>().playerSpeedDefault = 3;
		player.GetComponent<CharacterMotor>().jumping.baseHeight = 1;
		player.GetComponent<QuestTaker>().hasMonolith = false;
		player.GetComponent<QuestTaker>().completeQuest2 = true;
		
		// With the collider off, trigger callbacks stop, so inTrigger is cleared by hand below to
		// drop the prompt and input straight away.
		collider.enabled = false;
		
		gameObject.GetComponent<UIMarker>().canShow = false;
		
		inTrigger = false;
		
		monolith.SetActive(true);
		
		yield return new WaitForSeconds(60);
		
		Destroy(Pickup);
	}
	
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
			if(player.GetComponent<HealthController>().HitPoints>0 && player.GetComponent<PlayerMouseLook>().canControl && player.GetComponent<QuestTaker>().hasMonolith)
			{
				// Screen.width/50 is integer division before rounding, e.g. 1920 gives 38; the
				// label then starts an eighth of the height above the bottom, at 945 on a
				// 1080-high screen.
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
				GUI.Label(new Rect(0,Screen.height-(Screen.height/8),Screen.width,Screen.height), "Press E to replace monolith");
			}
		}
		}
	}
}
