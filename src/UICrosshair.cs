/*
 * Draws the crosshair texture centred on screen each GUI pass while unpaused and canShow is true,
 * using transparent as alpha.
 */
using UnityEngine;

public class UICrosshair : MonoBehaviour {

	public bool canShow = true;
	public Texture2D crosshair;
	public float transparent=1;
	public float scale=1;

	private float adjustScale;

	public void OnGUI (){
		
		if (Time.timeScale != 0 && canShow) {
			GUI.depth = 1;
			Color guiColor = GUI.color;
			guiColor.a = transparent;
			GUI.color = guiColor;
			// A 16 pixel texture at scale 1 on a 1920 wide screen is drawn 16*1*19 = 304 pixels
			// wide.
			adjustScale = Mathf.RoundToInt(Screen.width / 100);
			GUI.DrawTexture(new Rect((Screen.width - crosshair.width * scale * adjustScale) / 2, (Screen.height - crosshair.height * scale * adjustScale) / 2, crosshair.width * scale * adjustScale, crosshair.height * scale * adjustScale), crosshair);
		}
	
	}
}
