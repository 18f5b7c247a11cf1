/*
 * Shows a letter panel while the player is in this trigger. The trigger callbacks set inTrigger,
 * Update toggles canControl on Use and clears it on Cancel, and OnGUI draws either the prompt or
 * the letter. Start picks the letter text once, at random, from noteText.
 */
using System;
using UnityEngine;
[System.Serializable]
public class TriggerLetter : MonoBehaviour
{
	public Boolean canInput = true;
	public Boolean inTrigger;
	public Boolean canControl;
	private GameObject player;
	private GameObject player_camera;
	private GameObject player_uicamera;
	public Font font;
	private float fontSize;
	public Texture2D boxBack;
	private String[] noteText;
	private String noteTextCurrent;
	private String ui_text;
	private float rate = 0.1f;
	private float nextTime;
	public virtual void Start ()
	{
		player = GameObject.FindWithTag("Player");
		player_camera = GameObject.FindWithTag("MainCamera");
		player_uicamera = GameObject.FindWithTag("UICamera");
		noteText = new String[]{
			String.Empty
		};
		// Range with int bounds excludes the maximum, so the index is always a valid position in
		// noteText.
		noteTextCurrent = noteText[UnityEngine.Random.Range(0, noteText.Length)];
	}
	public virtual void Update ()
	{
		if (Time.timeScale != 0 && canInput)
		{
			// Debounce: after a toggle at t = 5.0, nextTime becomes 5.1, so the next toggle needs
			// Time.time above 5.2.
			if (Time.timeScale != 0 && inTrigger && Input.GetButtonDown("Use") && player.GetComponent<HealthController>().HitPoints > 0 && Time.time > nextTime + rate)
			{
				nextTime = Time.time;
				canControl = !canControl;
				nextTime += rate;
			}
			if (Time.timeScale != 0 && canControl && Input.GetButtonDown("Cancel") && player.GetComponent<HealthController>().HitPoints > 0)
			{
				canControl = false;
			}
		}
	}
	public virtual void OnTriggerEnter ( Collider Player  )
	{
		if (Player.gameObject.tag == "Player")
		{
			inTrigger = true;
		}
	}
	public virtual void OnTriggerExit ( Collider Player  )
	{
		if (Player.gameObject.tag == "Player")
		{
			inTrigger = false;
			canControl = false;
		}
	}
	public virtual void OnGUI ()
	{
		if (Time.timeScale != 0 && inTrigger && player.GetComponent<HealthController>().HitPoints > 0 && player.GetComponent<PlayerMouseLook>().canControl)
		{
			fontSize = Mathf.RoundToInt(Screen.width / 50);
			GUI.depth = 1;
			float alpha = 1;
			Color color = GUI.color;
			color.a = alpha;
			GUI.color = color;
			GUI.skin.font = font;
			GUI.skin.label.fontSize = (int)fontSize;
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			if (canControl)
			{
				ui_text = String.Empty;
			}
			else
			{
				ui_text = "PRESS E TO READ LETTER";
			}
			GUI.Label(new Rect(0f, Screen.height - Screen.height / 8, Screen.width, Screen.height), ui_text);
		}
		// Unlike the prompt block, this does not check inTrigger; OnTriggerExit clearing
		// canControl is what hides the letter when the player leaves.
		if (Time.timeScale != 0 && canControl && player.GetComponent<HealthController>().HitPoints > 0 && player.GetComponent<PlayerMouseLook>().canControl)
		{
			// Half the prompt size, truncated by int division before rounding: a 1920 wide screen
			// gives 19.
			fontSize = Mathf.RoundToInt(Screen.width / 100);
			GUI.depth = 1;
			float alpha2 = 1;
			Color color2 = GUI.color;
			color2.a = alpha2;
			GUI.color = color2;
			GUI.skin.box.normal.background = boxBack;
			GUI.skin.box.alignment = TextAnchor.MiddleCenter;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.skin.font = font;
			GUI.skin.box.fontSize = (int)fontSize;
			GUI.skin.label.fontSize = (int)fontSize;
			GUI.Box(new Rect((Screen.width - Screen.width / 1.5f) / 2, (Screen.height - Screen.height / 1.5f) / 2, Screen.width / 1.5f, Screen.height / 1.5f), String.Empty);
			// Inset 5 pixels inside the centred two-thirds box; FlexibleSpace pushes the text to
			// the bottom of the area.
			GUILayout.BeginArea(new Rect((Screen.width - Screen.width / 1.5f) / 2 + 5, (Screen.height - Screen.height / 1.5f) / 2 + 5, Screen.width / 1.5f - 10, Screen.height / 1.5f - 10));
			GUILayout.FlexibleSpace();
			GUILayout.Label(noteTextCurrent);
			GUILayout.EndArea();
		}
	}
}
