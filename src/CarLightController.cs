/*
 * Toggles a lights object when the player presses the Use button inside this trigger. A prompt
 * shows at the bottom of the screen while the player is inside. Nothing changes or draws while
 * timeScale is 0, and when canInput is false the lights keep their current state.
 */
using UnityEngine;
[System.Serializable]
public class CarLightController : MonoBehaviour 
{
	public bool canInput = true;
    public bool inTrigger = false;
	public bool canControl;
	public GameObject lights;
	public Font font;
	private float fontSize;
	private string ui_text;
	void Update()
	{
		if (Time.timeScale == 0 || !canInput)
			return;
		else
		{	
			if (Time.timeScale != 0 && inTrigger && Input.GetButtonDown("Use"))
				canControl = !canControl;
			if (Time.timeScale != 0 && canControl)
				lights.SetActive(true);
			else
				lights.SetActive(false);
		}
	}
    void OnTriggerEnter(Collider Player)
    {
        if (Player.gameObject.tag == "Player")
            inTrigger = true;
    }
    void OnTriggerExit(Collider Player)
    {
        if (Player.gameObject.tag == "Player")
            inTrigger = false;
    }
	void OnGUI()
	{
		// Integer division, so a 1920 px wide screen gives size 19.
		fontSize = Screen.width / 100;
		if (Time.timeScale == 0 || !inTrigger)
			return;
		else
		{
			GUI.depth = 1;
			Color guiColor = GUI.color;
			guiColor.a = 1;
			GUI.color = guiColor;
			GUI.skin.font = font;
			GUI.skin.label.fontSize = (int)fontSize;
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			if (canControl)
				ui_text = "PRESS E TO DISABLE LIGHTS";
			else
				ui_text = "PRESS E TO ENABLE LIGHTS";
			// The label starts one eighth of the screen height above the bottom edge.
			GUI.Label(new Rect(0, Screen.height - (Screen.height / 8), Screen.width, Screen.height), ui_text);
		}
	}
}
