/*
 * Runs a player message panel. After startup it repeatedly asks a KojimaFeature component for more
 * data and places the resulting objects in the level. The Map button opens a centered GUI where
 * the player can spend likes to post a message at this object's position. While the panel is open,
 * Update turns off pause input, mouse look and movement and frees the cursor; otherwise it
 * restores them. Start must have found the tagged Player and Achievements objects before Update or
 * OnGUI use them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SystemKojimaMessage : MonoBehaviour {
	
	public bool canInput = true;
	public bool canControl = false;
	
	GameObject player;
  	GameObject player_camera;
	GameObject player_uicamera;
	
	public string playerMessage = @"";
	public GameObject kojimaFeature;
	
	public Font font = null;
	float fontSize = 0;
	
	public Texture2D boxBack = null;
	public Texture2D buttonAct = null;
	public Texture2D buttonBack = null;
	public Texture2D textBack = null;
	
	public int likeCost = 1;
	GameObject achievements;
	
	float frequency = 2.5f;
	int counter = 0;
	int counterMax = 9900;
	
	public virtual IEnumerator Start() {
		
		player = GameObject.FindGameObjectWithTag("Player");
		player_camera = GameObject.FindGameObjectWithTag("MainCamera");
		player_uicamera = GameObject.FindGameObjectWithTag("UICamera");
		achievements = GameObject.FindGameObjectWithTag("Achievements");
		
		// Two waits of frequency seconds separate startup, the first placement of objects and the
		// start of the polling loop.
		yield return new WaitForSeconds(frequency);
		kojimaFeature.GetComponent<KojimaFeature>().InitPlayersObjectsOnLevel();
		
		yield return new WaitForSeconds(frequency);
		StartCoroutine(SpawnMessages());
	}
	
	public virtual IEnumerator SpawnMessages() {
		
		while (true) {
			
			// counter rises by 100 per request, from 100 up to 9900, so 99 requests are made about
			// five seconds apart; after that the loop only waits.
			if (counter < counterMax) {
				counter += 100;
				kojimaFeature.GetComponent<KojimaFeature>().ReceiveMoreDataToClientAndInit(counter);
				yield return new WaitForSeconds(frequency);
				kojimaFeature.GetComponent<KojimaFeature>().InitPlayersObjectsOnLevel();
			}
			
			yield return new WaitForSeconds(frequency);
		}
	}

	public virtual void Update () {
		
		if (Time.timeScale != 0 && canInput) {
			if (Time.timeScale != 0 && Input.GetButtonDown("Map") && player.GetComponent<HealthController>().HitPoints > 0)
				canControl = !canControl;
			if (Time.timeScale != 0 && canControl && Input.GetButtonDown("Cancel") && player.GetComponent<HealthController>().HitPoints > 0)
				canControl = false;
			
			// This branch runs on every unpaused frame, so the player flags and cursor state are
			// set here each frame, not only when the panel toggles.
			if (Time.timeScale != 0 && canControl) {
				player.GetComponent<MenuPause>().canInput = false;
				player.GetComponent<PlayerMouseLook>().canControl = false;
				player.GetComponent<PlayerDynamics>().canControl = false;
				Screen.showCursor = true;
				Screen.lockCursor = false;
			} else {
				player.GetComponent<MenuPause>().canInput = true;
				player.GetComponent<PlayerMouseLook>().canControl = true;
				player.GetComponent<PlayerDynamics>().canControl = true;
				Screen.showCursor = false;
				Screen.lockCursor = true;
			}
		}
	}  


	public virtual void OnGUI () {
		
		if (Time.timeScale != 0 && canControl && player.GetComponent<HealthController>().HitPoints > 0) {
			
			// Screen.width and 50 are both ints, so this is integer division: a 1920-pixel-wide
			// screen gives a 38-point font.
			fontSize = Mathf.RoundToInt(Screen.width / 50);
			GUI.depth = 1;
			int alpha = 1;
			Color guiColor = GUI.color;
			guiColor.a = alpha;
			GUI.color = guiColor;
			
			GUI.skin.box.normal.background = boxBack;
			GUI.skin.box.alignment = TextAnchor.MiddleLeft;
			GUI.skin.button.alignment = TextAnchor.MiddleLeft;
			GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			GUI.skin.textField.alignment = TextAnchor.MiddleLeft;
			GUI.skin.textArea.alignment = TextAnchor.MiddleLeft;
			
			GUI.skin.font = font;
			GUI.skin.box.fontSize = (int) fontSize;
			GUI.skin.button.fontSize = (int) fontSize;
			GUI.skin.label.fontSize = (int) fontSize;
			GUI.skin.textField.fontSize = (int) fontSize;
			GUI.skin.textArea.fontSize = (int) fontSize;
			
			GUI.skin.button.normal.background = buttonBack;
			GUI.skin.button.hover.background = buttonBack;
			GUI.skin.button.active.background = buttonAct; 
			GUI.skin.textField.focused.background = textBack;
			GUI.skin.textField.normal.background = textBack;
			GUI.skin.textField.hover.background = textBack;
			GUI.skin.textField.active.background = textBack;
			GUI.skin.textField.onFocused.background = textBack;
			GUI.skin.textField.onNormal.background = textBack;
			GUI.skin.textField.onHover.background = textBack;
			GUI.skin.textField.onActive.background = textBack;
			
			// The panel covers two thirds of the screen and is centered: on a 1920-pixel-wide
			// screen it is 1280 wide and starts at x 320.
			GUI.Box(new Rect((Screen.width - Screen.width / 1.5f) / 2, (Screen.height - Screen.height / 1.5f) / 2, Screen.width / 1.5f, Screen.height / 1.5f), string.Empty);
			
			GUILayout.BeginArea(new Rect((Screen.width - Screen.width / 1.5f) / 2 + 5, (Screen.height - Screen.height / 1.5f) / 2 + 5, Screen.width / 1.5f - 10, Screen.height / 1.5f - 10));
			GUILayout.FlexibleSpace();
			
			GUILayout.Label("Enter your message:");
			// Input is capped at 100 characters.
			playerMessage = GUILayout.TextField(playerMessage, 100);
			
			if (player.GetComponent<LikeCounter>().likeCount >= likeCost) {
				// The button is drawn before the empty check, so clicking it with an empty message
				// does nothing.
				if (GUILayout.Button("Send message") && !string.IsNullOrEmpty(playerMessage)) {
					// The same message data is built twice, once sent to the server and once used
					// to place the object locally at once. Afterwards the text is cleared, the
					// panel closed, likeCost deducted, the game saved and the achievement granted.
					kojimaFeature.GetComponent<KojimaFeature>().SendDataToServer(kojimaFeature.GetComponent<KojimaFeature>().InputFromPlayer(transform.position, kojimaFeature.GetComponent<KojimaFeature>().playerName, playerMessage));
					kojimaFeature.GetComponent<KojimaFeature>().CreatePlayersObject(kojimaFeature.GetComponent<KojimaFeature>().InputFromPlayer(transform.position, kojimaFeature.GetComponent<KojimaFeature>().playerName, playerMessage));
					playerMessage = string.Empty;
					canControl = false;
					player.GetComponent<LikeCounter>().likeCount = player.GetComponent<LikeCounter>().likeCount - likeCost;
					player.GetComponent<MenuPause>().saveLoad.SaveGameData();
					achievements.GetComponent<Achievements>().Achievement6();
				}
			} else
				GUILayout.Label("not enough likes");
			
			GUILayout.EndArea();
		}
	}
}
