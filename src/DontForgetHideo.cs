/*
 * Shows a small credit caption at random times and spots. Start picks random role and name strings
 * and waits delay seconds, then RepeatHideo launches ShowAuthor over and over. Each ShowAuthor
 * call picks a new role and position and sets canShow for 10 seconds. OnGUI draws the caption only
 * while canShow is set, the game isn't paused and the player's mouse look is controllable.
 */
using UnityEngine;
using System.Collections;

public class DontForgetHideo : MonoBehaviour {
	
	public Font font;
	private float fontSize;
	private float delayDefault = 30;
	private float delay = 30;
	private int randomWidth;
	private int randomHeight;
	private bool canShow;
	private string[] position;
	private string positionCurrent;
	private string[] name1;
	private string name1Current;
	private string[] name2;
	private string name2Current;
	private GameObject player;
		
	IEnumerator Start () {
		player = GameObject.FindWithTag ("Player");
		
		// Here delay still holds its initial 30, which becomes the base value before RepeatHideo
		// starts overwriting delay.
		delayDefault = delay;
		position = new string[4] {"Designed by", "Produced by", "Directed by", "A game by"};
		positionCurrent = position [Random.Range (0, position.Length)];
		
		name1 = new string[3] {"IVAN", "ILYA", "ALEX"};
		name1Current = name1 [Random.Range (0, name1.Length)];
		name2 = new string[3] {"KOGIMBOVICH", "KOJIMBEKOV", "KORZINOVICH"};
		name2Current = name2 [Random.Range (0, name2.Length)];
		
		yield return new WaitForSeconds(delay);
		StartCoroutine(RepeatHideo());
	}
	
	IEnumerator RepeatHideo () {
		while (true) {
			StartCoroutine(ShowAuthor());
			
			// With delayDefault at 30, the wait is drawn from 15 to 45 seconds, longer than the
			// 10-second display, so two captions never show at once.
			delay = Random.Range (delayDefault - delayDefault / 2, delayDefault + delayDefault / 2);
			yield return new WaitForSeconds (delay);
		}
	}
	
	IEnumerator ShowAuthor () {
		positionCurrent = position [Random.Range (0, position.Length)];
		// The caption box is a fifth of the screen each way, so keeping its corner inside the
		// other four fifths keeps the whole box on screen.
		randomWidth = Random.Range (0, Screen.width - Screen.width / 5);
		randomHeight = Random.Range (0, Screen.height - Screen.height / 5);
		canShow = true;
		yield return new WaitForSeconds(10);
		canShow = false;	
	}
	
	void OnGUI () {
		if (Time.timeScale != 0 && canShow && player.GetComponent<PlayerMouseLook>().canControl) {
			fontSize = Mathf.RoundToInt(Screen.width / 50);
		
			GUI.depth = 1;
			Color nextColor = GUI.color;
			nextColor.a = 1;
			GUI.color = nextColor;
			
			GUI.skin.box.normal.background = null;
			GUI.skin.box.alignment = TextAnchor.MiddleLeft;
			GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			GUI.skin.font = font;
			GUI.skin.box.fontSize = (int)fontSize;
			GUI.skin.label.fontSize = (int)fontSize;
				
			GUI.Box(new Rect(randomWidth, randomHeight, Screen.width / 5, Screen.height / 5), string.Empty);
			
			GUILayout.BeginArea(new Rect(randomWidth, randomHeight, Screen.width / 5, Screen.height / 5));
		
			GUILayout.FlexibleSpace();
		
			GUILayout.Label(positionCurrent);
			GUILayout.Label (name1Current + " " + name2Current);
		
			GUILayout.EndArea();
		}
	}
}
