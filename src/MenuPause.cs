/*
 * Runs the in-game pause menu and applies the player's saved settings. Awake finds the player and
 * cameras by tag and applies the stored volume and mouse sensitivity. Update turns the pause flag
 * into a stopped clock and a free cursor. OnGUI draws the menu from that flag on levels 1 and 2
 * only. The Check methods read PlayerPrefs, where GetInt returns 0 for a missing key, so 0 means
 * "unset": they write a default, then push the value into engine settings and the menu's fields.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public partial class MenuPause : MonoBehaviour {

		/// <summary>
		/// Cancel opens the menu only while this is set; other components switch it.
		/// </summary>
		public bool canInput = true;
	
		/// <summary>
		/// Set by Cancel or Resume; Update reads it to stop or restart time, and OnGUI reads it to
		/// decide whether to draw.
		/// </summary>
		private bool pause;
		/// <summary>
		/// Must resolve before CheckMouseSens runs in Awake and before the settings panel reads
		/// PlayerMouseLook from it.
		/// </summary>
		private GameObject player;
		private GameObject player_camera;
		private GameObject player_uicamera;
		public GameDataSaveLoad saveLoad;
		public Font font;
		/// <summary>
		/// Recomputed every frame the menu draws, so text scales with window width.
		/// </summary>
		private float fontSize;
		public Texture2D boxBack;
		public Texture2D buttonAct;
		public Texture2D buttonBack;
		public Texture2D sliderAct;
		public Texture2D sliderBack;
		public Texture2D textBack;
		public Texture2D toggleAct;
		public Texture2D toggleBack;

		private float resolutionPointer;
		private bool fullscreenToggle = true;
		private float limitFPS = 60;
		private bool vSyncToggle;
		private bool mouseInversionToggle;
		private bool settings;
		private float graphics;
		private string graphicsString;
		private bool postprocessingToggle;
		private bool controls;
		/// <summary>
		/// Shown as one label in the controls panel; each "\n" starts a new line.
		/// </summary>
		private string controlsString = "Mouse - look\nWSAD - move\nSpace - jump\nE - use\nLMB - throw poop\nTab - send message";
		
		private bool back_confirm;
		
		private GameObject enemySpawner;
		private GameObject scoreBoard;
		/// <summary>
		/// One-shot trigger: Update clears it and starts the timer, so setting it again restarts
		/// the wait.
		/// </summary>
		public bool canSBDelay;
		public float SBDelay = 3;
		public bool canSBSkip;
		
		void Awake () {
			player = GameObject.FindWithTag("Player");
			player_camera = GameObject.FindWithTag("MainCamera");
			player_uicamera = GameObject.FindWithTag("UICamera");
			// Runs after the tag lookups because CheckMouseSens needs the player object.
			CheckVolume();
			CheckMouseSens();
		}
		
		void Start () {
			Screen.showCursor = false;
			Screen.lockCursor = true;
			// timeScale is global and survives scene loads, so leaving by Back while paused would
			// otherwise start this scene frozen.
			Time.timeScale = 1f;
			saveLoad.CheckGameData();
		}

		/// <summary>
		/// While canInput, Cancel opens and closes the menu; while it is open time stops and the
		/// cursor is free. After death, SBDelay seconds pass before Use or Jump restarts the scene.
		/// </summary>
		void Update () {
			if (canInput && Input.GetButtonDown("Cancel")) pause = !pause;
			if (pause) {
				Time.timeScale = 0;
				Screen.showCursor = true;
				Screen.lockCursor = false;
			} else if (Time.timeScale == 0) {
				Time.timeScale = 1;
				Screen.showCursor = false;
				Screen.lockCursor = true;
			}
			if (canSBDelay) {
				canSBDelay = false;
				StartCoroutine(SBDelayTimer());
			}
			if (canSBSkip && (Input.GetButtonDown("Use") || Input.GetButtonDown("Jump")))
				Application.LoadLevel(Application.loadedLevel);
		}

		IEnumerator SBDelayTimer () {
			// WaitForSeconds counts scaled time, so the delay stops while the menu holds timeScale
			// at 0.
			yield return new WaitForSeconds(SBDelay);
			canSBSkip = true;
		}

		void PostProcTrue () {
			MenuMain.SwitchPostProc(player_camera, true);
		}

		void PostProcFalse () {
			MenuMain.SwitchPostProc(player_camera, false);
		}

		/// <summary>
		/// All four keys at 0 counts as a first run and writes defaults. Otherwise only fullscreen
		/// and the FPS limit are read back into fields; width and height stay in PlayerPrefs.
		/// </summary>
		void CheckScreen () {
			if (PlayerPrefs.GetInt("screen_fullscreen")==0 &&
				PlayerPrefs.GetInt("screen_width")==0 &&
				PlayerPrefs.GetInt("screen_height")==0 &&
				PlayerPrefs.GetInt("screen_fps_limit")==0	) {
				PlayerPrefs.SetInt("screen_fullscreen",1);
				PlayerPrefs.SetInt("screen_width",Screen.currentResolution.width);
				PlayerPrefs.SetInt("screen_height",Screen.currentResolution.height);
				PlayerPrefs.SetInt("screen_fps_limit",60);
				fullscreenToggle = true;
				limitFPS = 60;
			} else {
					if (PlayerPrefs.GetInt("screen_fullscreen")==1) fullscreenToggle = true;
					else fullscreenToggle = false;
				limitFPS = PlayerPrefs.GetInt("screen_fps_limit");
	        }
		}
		
		void CheckVSync () {
			// A stored 0 is written back so the key exists; any other value becomes vSyncCount
			// directly.
			if (PlayerPrefs.GetInt("screen_vsync")==0) {
				PlayerPrefs.SetInt("screen_vsync",0);
				QualitySettings.vSyncCount = 0;
				vSyncToggle = false;
			} else {
				QualitySettings.vSyncCount = PlayerPrefs.GetInt("screen_vsync");
				vSyncToggle = true;
	        }
		}

		/// <summary>
		/// Stored 1 and 2 map to quality levels 0 and 1, and 0 (unset) becomes 2. Any other stored
		/// value leaves both quality and the graphics field unchanged.
		/// </summary>
		void CheckGraph () {
			if (PlayerPrefs.GetInt("graphics")==0) {
				PlayerPrefs.SetInt("graphics",2);
				QualitySettings.SetQualityLevel(1);
				graphics = 2;
 			} else if (PlayerPrefs.GetInt("graphics")==1) {
					QualitySettings.SetQualityLevel(0);
					graphics = 1;
 				} else if (PlayerPrefs.GetInt("graphics")==2) {
						QualitySettings.SetQualityLevel(1);
						graphics = 2;
 					}
		}

		void CheckPostProc () {
			// Off is stored as 1 and on as 2, so a missing key (0) can be told apart and defaults
			// to on.
			if (PlayerPrefs.GetInt("postprocessing")==0) {
				PlayerPrefs.SetInt("postprocessing",2);
				PostProcTrue();
				postprocessingToggle = true;
	        } else if (PlayerPrefs.GetInt("postprocessing")==1) {
					PostProcFalse();
					postprocessingToggle = false;
				} else if (PlayerPrefs.GetInt("postprocessing")==2) {
						PostProcTrue();
						postprocessingToggle = true;
					}
		}

		/// <summary>
		/// A missing volume is set to 1; a saved 0 keeps the sound muted.
		/// </summary>
		void CheckVolume () {
			if (!PlayerPrefs.HasKey("sound_volume")) {
				PlayerPrefs.SetFloat("sound_volume",1);
				AudioListener.volume = 1;
			} else AudioListener.volume = PlayerPrefs.GetFloat("sound_volume");
		}
		
		void CheckFov () {
			// 0 means unset and becomes 60 degrees; any other stored value is used as the field of
			// view.
			if (PlayerPrefs.GetInt("field_of_view")==0) {
				PlayerPrefs.SetInt("field_of_view",60);
				player_camera.camera.fieldOfView = 60;
			} else{ 
				player_camera.camera.fieldOfView = PlayerPrefs.GetInt("field_of_view");
			}
		}

		/// <summary>
		/// A saved sensitivity of 0 looks unset and comes back as 3 on the next load.
		/// </summary>
		void CheckMouseSens () {
			if (PlayerPrefs.GetFloat("mouse_sensitivity")==0) {
				PlayerPrefs.SetFloat("mouse_sensitivity",3);
				player.GetComponent<PlayerMouseLook>().Sensitivity = 3;
			} else player.GetComponent<PlayerMouseLook>().Sensitivity = PlayerPrefs.GetFloat("mouse_sensitivity");
		}
		
		void OnGUI () {
		// Outside levels 1 and 2, pausing still stops time but draws no menu.
		if (pause && (Application.loadedLevel==1 || Application.loadedLevel==2)) {
			// Integer division, e.g. width 1920 gives 38.
			fontSize = Mathf.RoundToInt(Screen.width/50);
			GUI.depth = 1;
			
			// Alpha is forced to 1 so a faded GUI color left by other drawing does not dim the
			// menu.
			Color guiColor = GUI.color; guiColor.a = 1; GUI.color = guiColor;
			// The shared skin is restyled on every drawn frame; this also undoes the null box
			// background set for side panels below.
			GUI.skin.box.normal.background = boxBack;
			GUI.skin.box.alignment = TextAnchor.MiddleCenter;
			GUI.skin.button.alignment = TextAnchor.MiddleCenter;
			GUI.skin.toggle.alignment = TextAnchor.MiddleCenter;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.skin.textField.alignment = TextAnchor.MiddleCenter;
			GUI.skin.textArea.alignment = TextAnchor.MiddleCenter;
			GUI.skin.horizontalSlider.alignment = TextAnchor.MiddleCenter;
			GUI.skin.horizontalSliderThumb.alignment = TextAnchor.MiddleCenter;
		
			GUI.skin.font = font;
			GUI.skin.box.fontSize = (int)fontSize;
			GUI.skin.button.fontSize = (int)fontSize;
			GUI.skin.toggle.fontSize = (int)fontSize;
			GUI.skin.label.fontSize = (int)fontSize;
			GUI.skin.textField.fontSize = (int)fontSize;
			GUI.skin.textArea.fontSize = (int)fontSize;
			GUI.skin.horizontalSlider.fontSize = (int)fontSize;
			GUI.skin.horizontalSliderThumb.fontSize = (int)fontSize;
			
			GUI.skin.button.normal.background = buttonBack;
			GUI.skin.button.hover.background = buttonBack;
			GUI.skin.button.active.background = buttonAct;
			
			GUI.skin.horizontalSlider.normal.background = sliderBack;
			GUI.skin.horizontalSliderThumb.normal.background = sliderAct;
			GUI.skin.horizontalSlider.hover.background = sliderBack;
			GUI.skin.horizontalSliderThumb.hover.background = sliderAct;
			GUI.skin.horizontalSlider.active.background = sliderBack;
			GUI.skin.horizontalSliderThumb.active.background = sliderAct;
			
			GUI.skin.textField.focused.background = textBack;
			GUI.skin.textField.normal.background = textBack;
			GUI.skin.textField.hover.background = textBack;
			GUI.skin.textField.active.background = textBack;
			
			GUI.skin.textField.onFocused.background = textBack;
			GUI.skin.textField.onNormal.background = textBack;
			GUI.skin.textField.onHover.background = textBack;
			GUI.skin.textField.onActive.background = textBack;
			
			GUI.skin.toggle.normal.background = toggleBack;
			GUI.skin.toggle.hover.background = toggleBack;
			GUI.skin.toggle.active.background = toggleBack;
			
			GUI.skin.toggle.onNormal.background = toggleAct;
			GUI.skin.toggle.onHover.background = toggleAct;
			GUI.skin.toggle.onActive.background = toggleAct;
			
			// Left panel one fifth of the screen wide, starting one fifth in: at width 1920 it
			// spans x 384 to 768. The layout area is inset 5 pixels inside it.
			GUI.Box(new Rect(Screen.width/5,0,Screen.width/5,Screen.height),string.Empty);
			GUILayout.BeginArea(new Rect(Screen.width/5+5,5,Screen.width/5-10,Screen.height-10));
			// With no space after the buttons, this pushes them to the bottom of the panel.
			GUILayout.FlexibleSpace();
			
			// Only clears the flags; Update restores time and locks the cursor on the next frame.
			if (GUILayout.Button("Resume")) {
				controls = false;
				settings = false;
				pause = false;
			}
			// Settings and Controls share the middle column, so opening one closes the other.
			if (GUILayout.Button("Settings")) {
				settings = !settings;
				controls = false;
			}
			if (GUILayout.Button("Controls")) {
				controls = !controls;
				settings = false;
			}
			// Game data is saved before the level load, because nothing in this component saves it
			// after the scene changes.
			if (GUILayout.Button("Back")) {
				controls = false;
				settings = false;
				saveLoad.SaveGameData();
				Application.LoadLevel(1);
			}
			GUILayout.EndArea();
			
			if (settings) {
			Color color = GUI.color; color.a = 1; GUI.color = color;
			GUI.skin.box.normal.background = null;
			// Middle column, starting two fifths in: at width 1920 it spans x 768 to 1152.
			GUI.Box(new Rect(Screen.width/5*2,0,Screen.width/5,Screen.height),string.Empty);
			GUILayout.BeginArea(new Rect(Screen.width/5*2+5,5,Screen.width/5-10,Screen.height-10));
			GUILayout.FlexibleSpace();				
					
			// Volume is 0 to 1 and is shown as a percentage, e.g. 0.75 shows "Sound 75".
			GUILayout.Label("Sound " + (AudioListener.volume*100).ToString("F0"));
			// The slider changes the live volume at once, but only Apply stores it. An unapplied
			// change lasts until CheckVolume reloads the stored value on the next Awake.
			AudioListener.volume = GUILayout.HorizontalSlider(AudioListener.volume,0,1);
					
			GUILayout.Label("Mouse " + player.GetComponent<PlayerMouseLook>().Sensitivity.ToString("F1"));
			// Range 0 to 10, applied live to PlayerMouseLook and stored only by Apply.
			player.GetComponent<PlayerMouseLook>().Sensitivity = GUILayout.HorizontalSlider(player.GetComponent<PlayerMouseLook>().Sensitivity,0,10);
					
			// Writes both sliders to PlayerPrefs and closes the panel.
			if (GUILayout.Button("Apply")) {
						PlayerPrefs.SetFloat("sound_volume",AudioListener.volume);
						PlayerPrefs.SetFloat("mouse_sensitivity",player.GetComponent<PlayerMouseLook>().Sensitivity);
						settings = false;
			}
			
			GUILayout.EndArea();
			}
			
			if (controls) {
			Color color = GUI.color; color.a = 1; GUI.color = color;
			GUI.skin.box.normal.background = null;	
			GUI.Box(new Rect(Screen.width/5*2,0,Screen.width/5,Screen.height),string.Empty);
			GUILayout.BeginArea(new Rect(Screen.width/5*2+5,5,Screen.width/5-10,Screen.height-10));
			GUILayout.FlexibleSpace();				
					
			GUILayout.Label(controlsString);

			GUILayout.EndArea();
			}
			
			if (back_confirm) {
			Color color = GUI.color; color.a = 1; GUI.color = color;
			GUI.skin.box.normal.background = null;	
			GUI.Box(new Rect(Screen.width/5*2,0,Screen.width/5,Screen.height),string.Empty);
			GUILayout.BeginArea(new Rect(Screen.width/5*2+5,5,Screen.width/5-10,Screen.height-10));
			GUILayout.FlexibleSpace();				
					
			GUILayout.Label("BACK?");
			
				if (GUILayout.Button("YES")) {
				
				}
			GUILayout.EndArea();
			}
		}
		}
		
		/// <summary>
		/// Saves game data when the application quits as well as on Back.
		/// </summary>
		void OnApplicationQuit () { 
			saveLoad.SaveGameData();
		}
		
}
