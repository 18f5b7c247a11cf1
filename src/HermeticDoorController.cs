/*
 * Controls a door the player opens or closes with Use from inside its trigger. The toggle needs no
 * running event, the objective key, positive hit points, and the throttle to have elapsed. While
 * canInput is set, Update eases the door's position and rotation toward the open or close
 * transform chosen by canControl. Each toggle, DoorOpen or DoorClose resets tracker, so the easing
 * restarts from the door's current pose. OnGUI shows the matching prompt or a locked message under
 * the same conditions.
 */
using UnityEngine;

[System.Serializable]
public class HermeticDoorController : MonoBehaviour
{
	private GameObject enemySpawner;
	private GameObject objectiveSpawner;
	public bool canInput = true;
	public bool inTrigger;
	public bool canControl;
	public Transform door;
	public Transform open;
	public Transform close;
	private Transform current;
	private float tracker;
	public float duration = 2.5f;
	public AudioSource DoorAudioSource;
	public AudioClip OpenSound;
	public AudioClip CloseSound;
	private GameObject player;
	public Font font;
	private float fontSize;
	private string ui_text;
	private float rate = 1f;
	private float nextTime;
	public virtual void  Start ()
	{
		player = GameObject.FindWithTag("Player");
		enemySpawner = GameObject.FindWithTag("EnemySpawner");
		objectiveSpawner = GameObject.FindWithTag("ObjectiveSpawner");
	}
	public virtual void  Update ()
	{
		if (Time.timeScale != 0 && canInput)
		{
			// nextTime becomes now + rate, and the check adds rate again, so two toggles must be
			// more than 2 s apart.
			if (!enemySpawner.GetComponent<EventController>().Event && objectiveSpawner.GetComponent<ObjectiveController>().haveKey && Time.timeScale != 0 && inTrigger && Input.GetButtonDown("Use") && player.GetComponent<HealthController>().HitPoints > 0 && Time.time > nextTime + rate)
			{
				nextTime = Time.time;
				DoorToggle();
				nextTime = nextTime + rate;
			}
			if (Time.timeScale != 0 && canControl)
				current = open;
			else
				current = close;
			// Interpolating from the current pose with a growing tracker eases the motion and
			// finishes once tracker reaches 1, about duration seconds after the last reset.
			door.position = Vector3.Lerp(door.position, current.position, tracker);
			door.rotation = Quaternion.Lerp(door.rotation, current.rotation, tracker);
			if (tracker < 1)
				tracker += Time.deltaTime / duration;
		}
	}
	public virtual void  DoorToggle ()
	{
		canControl = !canControl;
		tracker = 0;
		if (canControl)
			DoorAudioSource.PlayOneShot(OpenSound, 0.5f);
		else
			DoorAudioSource.PlayOneShot(CloseSound, 0.5f);
	}
	public virtual void  DoorOpen ()
	{
		canControl = true;
		tracker = 0;
		DoorAudioSource.PlayOneShot(OpenSound, 0.5f);
	}
	public virtual void  DoorClose ()
	{
		canControl = false;
		tracker = 0;
		DoorAudioSource.PlayOneShot(CloseSound, 0.5f);
	}
	public virtual void  OnTriggerEnter ( Collider Player  )
	{
		if (Player.gameObject.tag == "Player")
			inTrigger = true;
	}
	public virtual void  OnTriggerExit ( Collider Player  )
	{
		if (Player.gameObject.tag == "Player")
			inTrigger = false;
	}
	public virtual void  OnGUI ()
	{
		if (Time.timeScale != 0 && inTrigger && player.GetComponent<HealthController>().HitPoints > 0)
		{
			// The integer division happens before rounding: a width of 1920 gives 38.
			fontSize = Mathf.RoundToInt(Screen.width / 50);
			GUI.depth = 1;
			Color guiColor = GUI.color;
			guiColor.a = 1;
			GUI.color = guiColor;
			GUI.skin.font = font;
			GUI.skin.label.fontSize = (int)fontSize;
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			if (!enemySpawner.GetComponent<EventController>().Event && objectiveSpawner.GetComponent<ObjectiveController>().haveKey)
			{
				if (canControl)
					ui_text = "PRESS E TO CLOSE DOOR";
				else
					ui_text = "PRESS E TO OPEN DOOR";
			}
			else
				ui_text = "DOOR LOCKED";
			GUI.Label(new Rect(0, Screen.height - Screen.height / 8, Screen.width, Screen.height), ui_text);
		}
	}
}
