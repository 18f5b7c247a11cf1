/*
 * Draws a marker icon, and optionally its distance to the player, at this object's screen
 * position. Start finds the player, main camera and UI camera by tag. OnGUI draws only when
 * unpaused, the player has look control, the UI camera is enabled and the object lies within
 * fieldOfView degrees of the camera's forward direction; alpha then fades with distance.
 */
using UnityEngine;

public class UIMarker : MonoBehaviour {

	GameObject player;
	GameObject player_camera;
	GameObject player_uicamera;

	public bool canShow = true;
	public Texture2D mark;
	public Font font;
	float fontSize;
	public float fadeDistance=100;

	public bool showFade = true;
	public bool reverseFade;
	public bool showDistance;

	float scaleIcon = 0.1f;
	private float adjustScale;

	public void Start () {
		player = GameObject.FindWithTag("Player");
		player_camera = GameObject.FindWithTag("MainCamera");
		player_uicamera = GameObject.FindWithTag("UICamera");
	}

	public void OnGUI () {
		if (Time.timeScale != 0 && canShow && player.GetComponent<PlayerMouseLook>().canControl && player_uicamera.GetComponent<Camera>().enabled && !(Vector3.Angle(player_camera.transform.forward, this.transform.position - player_camera.transform.position) >= player_camera.camera.fieldOfView)) {
			fontSize = Mathf.RoundToInt(Screen.width / 50);
			GUI.depth = 1;
			GUI.skin.label.normal.background = null;
			GUI.skin.font = font;
			GUI.skin.box.fontSize = (int) fontSize;
			GUI.skin.label.fontSize = (int) fontSize;
			GUI.skin.box.alignment = TextAnchor.UpperLeft;
			GUI.skin.label.alignment = TextAnchor.UpperLeft;

			Vector3 screenPos = player_camera.camera.WorldToScreenPoint(this.transform.position);
			float distance = Vector3.Distance(this.transform.position, player.transform.position);
			// With fadeDistance 100, fade = 1 - (d-70)/30: 70 m gives 1, 85 m gives 0.5, 100 m
			// gives 0; nearer than 70 m it exceeds 1 and past 100 m it is negative.
			float fade = 1f - (distance-fadeDistance*70/100) / (fadeDistance*30/100);
			// Equals 1 - fade, rising from 0 at 70 m to 1 at 100 m.
			float fadeReverse = 0 + (distance-fadeDistance*70/100) / (fadeDistance*30/100);

			Color guiColor = GUI.color;
			if (showFade) {
				if (reverseFade) guiColor.a = fadeReverse;
				else guiColor.a = fade;
			} else guiColor.a = 1;
			GUI.color = guiColor;

			adjustScale = Mathf.RoundToInt(Screen.width / 100);
			
			// Screen y is flipped because WorldToScreenPoint counts from the bottom while GUI
			// rects count from the top; the label starts at the icon's right edge.
			if (showDistance) GUI.Label(new Rect(screenPos.x + mark.width * scaleIcon * adjustScale / 2, Screen.height - screenPos.y - mark.height * scaleIcon * adjustScale, Screen.width, Screen.height), distance.ToString("F0") + " meters");
			// The icon is centred on the point; a 64 pixel texture on a 1920 wide screen is drawn
			// 64*0.1*19 = 121.6 pixels wide.
			GUI.DrawTexture(new Rect(screenPos.x - mark.width * scaleIcon * adjustScale / 2, Screen.height - screenPos.y - mark.height * scaleIcon * adjustScale/2, mark.width * scaleIcon * adjustScale, mark.height * scaleIcon * adjustScale), mark);
		}
	}
}
