/*
 * Provides an in-game developer console toggled with the backquote key: Update opens it, OnGUI
 * draws a panel across the top third of the screen with a focused text field, and pressing return
 * sends the typed text to CheckCommand. Each recognised string swaps in alternate music, reloads
 * the current scene, wipes all PlayerPrefs or grants a hidden achievement, and any other text is
 * ignored. The console flag and openFrame are shared by Update and OnGUI.
 */
using UnityEngine;

public class Console : MonoBehaviour {
	
	private string version = "1.0";
	public Font font;
	private float fontSize;
	public Texture2D boxBack;
	public Texture2D textBack;
	private bool console;
	private int openFrame;
	private string command = string.Empty;
	public GameObject musicObject;
	private GameObject achievements;
	
	void Start () {
		achievements = GameObject.FindWithTag ("Achievements");
	}
	
	void Update () {
		// Opening the console clears any leftover text, so each new command starts empty. The
		// same key press reaches OnGUI this frame, which must not close it again.
		if (Input.GetKeyDown(KeyCode.BackQuote) && !console) {
			console = true;
			command = string.Empty;
			openFrame = Time.frameCount;
		}
	}
	
	/// <summary>
	/// The comparisons are exact and case-sensitive with no trimming, so "Restart level" or a
	/// trailing space matches nothing.
	/// </summary>
	void CheckCommand () {
		if (command == "super music") 
			NotOriginalMusic();
		
		if (command == "restart level") 
			RestartLevel();
		
		if (command == "delete game data") 
			DeleteGameData();
		
		if (command == "give me hidden achievement")
			GiveMeHiddenAchievement();
	}
	
	/// <summary>
	/// Works with either music component on musicObject: each one that is present gets its
	/// alternate clip and is restarted. Nothing happens when musicObject is unassigned.
	/// </summary>
	void NotOriginalMusic () {
		if (musicObject != null) {
			if (musicObject.gameObject.GetComponent<MenuMusic>()) {
				musicObject.GetComponent<MenuMusic>().music = musicObject.GetComponent<MenuMusic>().musicNotOriginal;
				musicObject.GetComponent<MenuMusic>().PlayMusic();
			}
			
			if (musicObject.gameObject.GetComponent<MusicController>()) {
				musicObject.GetComponent<MusicController>().music = musicObject.GetComponent<MusicController>().musicNotOriginal;
				StartCoroutine(musicObject.GetComponent<MusicController>().PlayMusic());
			}
		}
	}
	
	void RestartLevel () {
		// Reloads the scene index that is loaded now, so the level starts over from its initial
		// state.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	void DeleteGameData () {
		PlayerPrefs.DeleteAll();
	}
	
	void GiveMeHiddenAchievement () {
		achievements.GetComponent<Achievements>().Achievement8();
	}
	
	void OnGUI () {
		if (console) {
			// The text is cleared after the check, so the field empties whether or not the command
			// was recognised.
			if (Event.current.Equals(Event.KeyboardEvent("return"))) {
				CheckCommand();
				command = string.Empty;
			}
			
			if (Event.current.Equals(Event.KeyboardEvent("BackQuote")) && Time.frameCount != openFrame) {
				console = false;
				command = string.Empty;
			}
			
			// The integer division happens before rounding, so a 1920-pixel width gives 25.
			fontSize = Mathf.RoundToInt(Screen.width / 75);
		
			GUI.depth = -1;
			Color nextColor = GUI.color;
			nextColor.a = 1;
			GUI.color = nextColor;
			
			GUI.skin.box.normal.background = boxBack;
			GUI.skin.box.alignment = TextAnchor.MiddleLeft;
			GUI.skin.label.alignment = TextAnchor.MiddleRight;
			GUI.skin.textField.alignment = TextAnchor.MiddleLeft;
			GUI.skin.textArea.alignment = TextAnchor.MiddleLeft;
			GUI.skin.font = font;
			GUI.skin.box.fontSize = (int)fontSize;
			GUI.skin.label.fontSize = (int)fontSize;
			GUI.skin.textField.fontSize = (int)fontSize;
			GUI.skin.textArea.fontSize = (int)fontSize;
			GUI.skin.textField.focused.background = textBack;
			GUI.skin.textField.normal.background = textBack;
			GUI.skin.textField.hover.background = textBack;
			GUI.skin.textField.active.background = textBack;
			
			GUI.skin.textField.onFocused.background = textBack;
			GUI.skin.textField.onNormal.background = textBack;
			GUI.skin.textField.onHover.background = textBack;
			GUI.skin.textField.onActive.background = textBack;
			
			// The box and the layout area share the top-third rectangle, and FlexibleSpace pushes
			// the label and the field to its bottom edge.
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height / 3), string.Empty);
			
			GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height / 3));
		
			GUILayout.FlexibleSpace();
		
			GUILayout.Label("man standing v. " + version);
			
			// The field is named and focused on every GUI pass, so keyboard input keeps going to
			// the command line while the console is open.
			GUI.SetNextControlName("activeCommandLine");
			GUI.FocusControl("activeCommandLine");
			command = GUILayout.TextField(command);
		
			GUILayout.EndArea();
		}
	}
}
