/*
 * Shows a readable message while the player stands in this trigger. The trigger callbacks set
 * inTrigger, Update flips canControl on Use and clears it on Cancel, and OnGUI reads both flags to
 * draw either a prompt line or the open message panel. The name and message text come from the
 * MessageString component on messageString.
 */
using System;
using UnityEngine;
[System.Serializable]
public class TriggerKojimaMessage : MonoBehaviour
{
	public Boolean canInput = true;
	public Boolean inTrigger;
	public Boolean canControl;
	private GameObject player;
	private GameObject player_camera;
	private GameObject player_uicamera;
	public String playerName;
	public String playerMessage;
	public GameObject messageString;
	public Font font;
	private float fontSize;
	public Texture2D boxBack;
	private String ui_text;
	private GameObject achievements;
	public virtual void Start ()
	{
		player = GameObject.FindWithTag("Player");
		player_camera = GameObject.FindWithTag("MainCamera");
		player_uicamera = GameObject.FindWithTag("UICamera");
		achievements = GameObject.FindWithTag("Achievements");
		// Copied once, so later changes to the MessageString fields do not reach the panel.
		playerName = messageString.GetComponent<MessageString>().playerName;
		playerMessage = messageString.GetComponent<MessageString>().playerMessage;
	}
	public virtual void Update ()
	{
		if (Time.timeScale != 0 && canInput)
		{
			// Achievement7 is called on every toggle, whether opening or closing. Presses are
			// ignored while paused, when HitPoints is zero or less, or while PlayerMouseLook has
			// control off.
			if (Time.timeScale != 0 && inTrigger && Input.GetButtonDown("Use") && player.GetComponent<HealthController>().HitPoints > 0 && player.GetComponent<PlayerMouseLook>().canControl)
			{
				canControl = !canControl;
				achievements.GetComponent<Achievements>().Achievement7();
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
			// Leaving the trigger always closes the panel.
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
				ui_text = "Press E to close";
			}
			else
			{
				ui_text = "Press E to read message";
			}
			// The prompt starts one eighth of the screen above the bottom: 1080 high gives y =
			// 945.
			GUI.Label(new Rect(0f, Screen.height - Screen.height / 8, Screen.width, Screen.height), ui_text);
		}
		if (Time.timeScale != 0 && inTrigger && canControl && player.GetComponent<HealthController>().HitPoints > 0 && player.GetComponent<PlayerMouseLook>().canControl)
		{
			fontSize = Mathf.RoundToInt(Screen.width / 50);
			GUI.depth = 1;
			float alpha2 = 1;
			Color color2 = GUI.color;
			color2.a = alpha2;
			GUI.color = color2;
			GUI.skin.box.normal.background = boxBack;
			GUI.skin.box.alignment = TextAnchor.MiddleLeft;
			// The prompt block above left labels centred at the top, so alignment must be set
			// again here.
			GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			GUI.skin.font = font;
			GUI.skin.box.fontSize = (int)fontSize;
			GUI.skin.label.fontSize = (int)fontSize;
			// A centred box two thirds of the screen in each direction: on 1920 by 1080 it is 1280
			// by 720 at (320, 180). The layout area below is inset 5 pixels, and FlexibleSpace
			// pushes the name and message to its bottom.
			GUI.Box(new Rect((Screen.width - Screen.width / 1.5f) / 2, (Screen.height - Screen.height / 1.5f) / 2, Screen.width / 1.5f, Screen.height / 1.5f), String.Empty);
			GUILayout.BeginArea(new Rect((Screen.width - Screen.width / 1.5f) / 2 + 5, (Screen.height - Screen.height / 1.5f) / 2 + 5, Screen.width / 1.5f - 10, Screen.height / 1.5f - 10));
			GUILayout.FlexibleSpace();
			GUILayout.Label(playerName);
			GUILayout.Label(playerMessage);
			GUILayout.EndArea();
		}
	}
}
