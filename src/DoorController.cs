/*
 * Moves a door between open and closed transforms. The Use button pressed while the player is
 * inside the trigger, or the public DoorOpen and DoorClose calls, set the target and reset tracker
 * so the door eases toward it over duration seconds. OnGUI shows an open or close prompt while the
 * player is in range.
 */
using UnityEngine;

public class DoorController : MonoBehaviour {
	
	public bool canInput = true;
	public bool inTrigger;
	public bool canControl;
	public Transform door;
	public Transform open;
	public Transform close;
	private Transform current;
	private float tracker;
	public float duration = 2.5f;
	public Font font;
	private float fontSize;
	private string ui_text;
	
	void Start () {
		current = close;
		tracker = 0;
	}
	
	void Update () {
		// While canInput is false the door ignores Use and stops moving, even after DoorOpen or
		// DoorClose.
		if (Time.timeScale != 0 && canInput) {
			if (Time.timeScale != 0 && inTrigger && Input.GetButtonDown ("Use")) {	
				canControl = !canControl;
				tracker = 0;
			}
		
			if (Time.timeScale != 0 && canControl)
				current = open;
			else
				current = close;
		
			// Each lerp starts from the door's current pose, and tracker grows toward 1, so the
			// motion eases out and lands on the target. Resetting tracker restarts the ease from
			// wherever the door is.
			door.position = Vector3.Lerp (door.position, current.position, tracker);
			door.rotation = Quaternion.Lerp (door.rotation, current.rotation, tracker);
		
			if (tracker < 1)
				tracker += Time.deltaTime / duration;
		}
	}
	
	void DoorToggle () {
		canControl = !canControl;
		tracker = 0;
	}
	
	public void DoorOpen () {
		canControl = true;
		tracker = 0;
	}
	
	public void DoorClose () {
		canControl = false;
		tracker = 0;
	}
	
	void OnTriggerEnter (Collider Player) {
		if (Player.gameObject.tag == "Player") 
			inTrigger = true;
	}
	
	void OnTriggerExit (Collider Player) {
		if (Player.gameObject.tag == "Player") 
			inTrigger = false;
	}
	
	void OnGUI () {	
		fontSize = Screen.width / 100;
		if (Time.timeScale != 0 && inTrigger) {
			GUI.depth = 1;
			Color nextColor = GUI.color;
			nextColor.a = 1;
			GUI.color = nextColor;
		
			GUI.skin.font = font;
			GUI.skin.label.fontSize = (int)fontSize;
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			
			if (canControl)
				ui_text = "PRESS E TO CLOSE DOOR";
			else
				ui_text = "PRESS E TO OPEN DOOR";
			
			GUI.Label (new Rect(0, Screen.height - Screen.height / 8, Screen.width, Screen.height), ui_text);
		}
	}
}
