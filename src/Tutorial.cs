/*
 * Shows the fixed controls list in a centred box for ten seconds, starting one second after Start,
 * when canTutorial is set.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour {

	public bool canTutorial;
	/// <summary>
	/// Set only by the timer in Start; OnGUI draws only while it is true.
	/// </summary>
	bool showTutorial;
	
	string controlsString = "Mouse - look\nWSAD - move\nSpace - jump\nE - use\nLMB - throw poop\nTab - send message";
	
	GameObject player;

	public Font font;
	float fontSize;
	
	public Texture2D boxBack;

	IEnumerator Start () {
		player = GameObject.FindWithTag("Player");
		
		// canTutorial is read after this wait, so a change during the first second still counts.
		yield return new WaitForSeconds (1);

		if (canTutorial){
			showTutorial = true;
			yield return new WaitForSeconds (10);
			showTutorial = false;
		}
	}

	public void OnGUI (){
		if (Time.timeScale != 0 && showTutorial) {
			if (player.GetComponent<HealthController>().HitPoints > 0 && player.GetComponent<PlayerMouseLook>().canControl) {
				// A 1920 pixel wide screen gives 1920/50 = 38 point text.
				fontSize = Mathf.RoundToInt(Screen.width / 50);
				GUI.depth = 1;
				Color guiColor = GUI.color;
				guiColor.a = 1;
				GUI.color = guiColor;
				GUI.skin.box.normal.background = null;
				GUI.skin.box.alignment = TextAnchor.UpperLeft;
				GUI.skin.label.alignment = TextAnchor.UpperLeft;
				GUI.skin.font = font;
				GUI.skin.box.fontSize = (int) fontSize;
				GUI.skin.label.fontSize = (int) fontSize;
				// The box is the screen size divided by 1.5, centred: on 1920x1080 it is 1280x720
				// at (320, 180).
				GUI.Box(new Rect((Screen.width-Screen.width/1.5f)/2, (Screen.height-Screen.height/1.5f)/2, Screen.width/1.5f, Screen.height/1.5f), "");
				GUILayout.BeginArea(new Rect((Screen.width-Screen.width/1.5f)/2+5, (Screen.height-Screen.height/1.5f)/2+5, Screen.width/1.5f-10, Screen.height/1.5f-10));
				GUILayout.FlexibleSpace();
				GUILayout.Label(controlsString);
				GUILayout.EndArea();
			}
		}
	}
}
