/*
 * Runs a fading main menu built with Unity's immediate-mode GUI. Awake restores the saved screen
 * and volume settings from PlayerPrefs, and Start resets cursor, time and audio and builds the
 * credits text. The menu then stays hidden until a Cancel or Jump press in Update, or the
 * 30-second wait in Start, sets canMenu and starts ShowMenu. ShowMenu raises the target alpha
 * after 3 seconds, Update eases alphaMenu toward it, and OnGUI fades in with it. OnGUI restyles
 * the shared GUI.skin on each call, draws the four main buttons, and draws beside them whichever
 * side panels have their flags on.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public partial class MenuMain : MonoBehaviour {
	public Font font;
	/// <summary>
	/// Recomputed in OnGUI as an integer fiftieth of the screen width, so a 1920-pixel screen gives
	/// 1920/50 = 38.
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
	/// <summary>
	/// Float index into Screen.resolutions, truncated by an int cast when read. It is kept below
	/// Length, so with 5 entries the slider's top of 4.999 still reads index 4.
	/// </summary>
	private float resolutionPointer;
	private bool fullscreenToggle = true;
	private float limitFPS = 60;
	private bool vSyncToggle;
	private bool mouseInversionToggle;
	private float FOV = 60;
	private float mouseSens = 3;
	private bool settings;
	/// <summary>
	/// Holds the saved graphics value, 1 or 2; the quality level applied from it is one lower.
	/// </summary>
	private float graphics;
	private string graphicsString;
	private bool postprocessingToggle;
	private bool controls;
	private string controlsString = string.Empty;
	private bool credits;
	private string creditsString = string.Empty;
	/// <summary>
	/// The alpha applied to GUI.color, eased toward alphaMenuCur each frame once canMenu is set.
	/// </summary>
	private float alphaMenu;
	private float alphaMenuCur;
	private bool canContinue;
	private bool start_confirm;
	private bool quit_confirm;
	/// <summary>
	/// Once true it is never cleared here. It gates all OnGUI drawing and the fade, and it stops a
	/// second ShowMenu from starting.
	/// </summary>
	private bool canMenu;
	private GameObject scoreBoard;
	private string[] name1;
	private string name1Current;
	private string[] name2;
	private string name2Current;
	
	/// <summary>
	/// Awake runs before Start, so the saved resolution, frame-rate cap and volume apply before the
	/// menu's timers begin.
	/// </summary>
	public void Awake () {
		CheckScreen();
		CheckVolume();
	}

	public IEnumerator Start () {
		Screen.showCursor = true;
		Screen.lockCursor = false;
		// WaitForSeconds below counts scaled time, so a time scale of 0 left over would keep the
		// menu from ever appearing.
		Time.timeScale = 1;
		AudioListener.pause = false;
		// Starts the slider on the last entry of Screen.resolutions; subtracting 0.001 keeps the
		// int cast at Length-1.
		resolutionPointer = Screen.resolutions.Length-0.001f;
		name1 = new string[] {"NIKO", "MIRO", "TOMA"};
		// The int overload of Random.Range excludes its maximum, so the index is 0, 1 or 2.
		name1Current = name1[Random.Range(0, name1.Length)];
		name2 = new string[] {"PLATOVSKY", "VERENKOV", "MALINOVICH"};
		name2Current = name2[Random.Range(0, name2.Length)];
		// One first name and one last name are drawn once per Start, and the same pair is repeated
		// on 24 lines with no trailing newline.
		creditsString = ""+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"\n"+
				""+name1Current+" "+name2Current+"";
		yield return new WaitForSeconds(30);
		// Update may already have revealed the menu during the wait; this check keeps ShowMenu
		// from running twice.
		if(!canMenu){
			canMenu = true;
			StartCoroutine(ShowMenu());
		}
	}

	public void Update () {
		// Either button reveals the menu; pressing them after it is revealed does nothing more.
		if(Input.GetButtonDown("Cancel") || Input.GetButtonDown("Jump")
		)if(!canMenu){
			canMenu = true;
			StartCoroutine(ShowMenu());
		}
		// Lerp with factor deltaTime*0.5 closes a fixed share of the gap each frame, about 0.83%
		// at 60 fps, so alpha nears 1 gradually and never lands on it exactly. It stays at 0
		// through ShowMenu's wait because the target is still 0.
		if(canMenu)alphaMenu = Mathf.Lerp(alphaMenu, alphaMenuCur, Time.deltaTime*0.5f);
	} // end Update ()

	/// <summary>
	/// Delays the fade by 3 seconds after canMenu turns on, then sets the target that Update lerps
	/// toward.
	/// </summary>
	public IEnumerator ShowMenu () {
		yield return new WaitForSeconds(3);
		alphaMenuCur = 1;
	}

	public void CheckScreen (){
		// GetInt returns 0 for a missing key, so all four keys reading 0 counts as a first run.
		// That run stores fullscreen at the desktop resolution with a 60 fps cap.
		if(PlayerPrefs.GetInt("screen_fullscreen")==0 && PlayerPrefs.GetInt("screen_width")==0 && PlayerPrefs.GetInt("screen_height")==0 && PlayerPrefs.GetInt("screen_fps_limit")==0){
			PlayerPrefs.SetInt("screen_fullscreen", 1);
			PlayerPrefs.SetInt("screen_width", Screen.currentResolution.width);
			PlayerPrefs.SetInt("screen_height", Screen.currentResolution.height);
			PlayerPrefs.SetInt("screen_fps_limit", 60);
			Screen.fullScreen = true;
			Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
			Application.targetFrameRate = 60;
			fullscreenToggle = true;
		} else {
			if(PlayerPrefs.GetInt("screen_fullscreen")==1){
				Screen.fullScreen = true;
				Screen.SetResolution(PlayerPrefs.GetInt("screen_width"), PlayerPrefs.GetInt("screen_height"), true);
				fullscreenToggle = true;
			} else {
				Screen.fullScreen = false;
				Screen.SetResolution(PlayerPrefs.GetInt("screen_width"), PlayerPrefs.GetInt("screen_height"), false);
				fullscreenToggle = false;
			}
			// The Apply button in OnGUI never writes this key, so it keeps whatever value was
			// stored first.
			Application.targetFrameRate = PlayerPrefs.GetInt("screen_fps_limit");
		}
	}

	public void CheckVSync (){
		// A missing key reads as 0 and means off; any other stored value is passed straight to
		// vSyncCount.
		if(PlayerPrefs.GetInt("screen_vsync")==0){
			PlayerPrefs.SetInt("screen_vsync", 0);
			QualitySettings.vSyncCount = 0;
			vSyncToggle = false;
		} else {
			QualitySettings.vSyncCount = PlayerPrefs.GetInt("screen_vsync");
			vSyncToggle = true;
		}
	}

	public void CheckGraph () {
		// Stored values 1 and 2 map to quality levels 0 and 1, and a missing key defaults to 2.
		// Any other value changes nothing.
		if(PlayerPrefs.GetInt("graphics")==0){
			PlayerPrefs.SetInt("graphics", 2);
			QualitySettings.SetQualityLevel(1);
			graphics = 2;
		} else if(PlayerPrefs.GetInt("graphics")==1){
			QualitySettings.SetQualityLevel(0);
			graphics = 1;
		} else if(PlayerPrefs.GetInt("graphics")==2){
			QualitySettings.SetQualityLevel(1);
			graphics = 2;
		}
	}

	public void CheckPostProc () {
		// 1 means off and 2 means on, because 0 is what a missing key reads as; a missing key
		// defaults to on.
		if(PlayerPrefs.GetInt("postprocessing")==0){
			PlayerPrefs.SetInt("postprocessing", 2);
			PostProcTrue();
			postprocessingToggle = true;
		} else if(PlayerPrefs.GetInt("postprocessing")==1){
			PostProcFalse();
			postprocessingToggle = false;
		} else if(PlayerPrefs.GetInt("postprocessing")==2){
			PostProcTrue();
			postprocessingToggle = true;
		}
	}

	public void PostProcTrue () {
		// FindWithTag may find no camera; SwitchPostProc then returns without doing anything.
		SwitchPostProc(GameObject.FindWithTag("MainCamera"), true);
	}

	public void PostProcFalse () {
		SwitchPostProc(GameObject.FindWithTag("MainCamera"), false);
	}

	/// <summary>
	/// Switches the camera's image effects, those it has, on or off.
	/// </summary>
	public static void SwitchPostProc (GameObject cam, bool on) {
		if (cam == null) return;
		if (cam.GetComponent<Vignetting>()) cam.GetComponent<Vignetting>().enabled = on;
		if (cam.GetComponent<GlitchAnalog>()) cam.GetComponent<GlitchAnalog>().enabled = on;
		if (cam.GetComponent<GlitchDigital>()) cam.GetComponent<GlitchDigital>().enabled = on;
	}

	public void CheckVolume () {
		// A missing volume is set to full; a saved 0 keeps the sound muted.
		if(!PlayerPrefs.HasKey("sound_volume")){
			PlayerPrefs.SetFloat("sound_volume", 1);
			AudioListener.volume=1;
		} else {
			AudioListener.volume = PlayerPrefs.GetFloat("sound_volume");
		}
	}	
	
	public void CheckFov () {
		// A stored 0 is treated as missing and reset to 60, so a field of view of 0 cannot be
		// kept.
		if(PlayerPrefs.GetInt("field_of_view")==0){
			PlayerPrefs.SetInt("field_of_view", 60);
			FOV = 60;
		} else {
			FOV=PlayerPrefs.GetInt("field_of_view");
		}
	}
	
	public void CheckMouseSens () {
		// As with field of view, a sensitivity of 0 cannot be stored; it reverts to 3.
		if(PlayerPrefs.GetFloat("mouse_sensitivity")==0){
			PlayerPrefs.SetFloat("mouse_sensitivity", 3);
			mouseSens = 3;
		} else {
			mouseSens=PlayerPrefs.GetFloat("mouse_sensitivity");
		}
	}
	
	public void CheckMouseInvert () {
		// Any nonzero stored value counts as inverted.
		if(PlayerPrefs.GetInt("mouse_inversion")==0){
			PlayerPrefs.SetInt("mouse_inversion", 0);
			mouseInversionToggle = false;
		} else {
			mouseInversionToggle = true;
		}		
	}
	
	public void CheckLevel () {
		// Copies ScoreController.canContinue from scoreBoard, which must already be assigned.
		if(!scoreBoard.GetComponent<ScoreController>().canContinue)canContinue=false; else canContinue=true;
	}
	
	/// <summary>
	/// Unity calls OnGUI more than once per frame, once per GUI event, so all styling below is
	/// repeated on each call. The styling changes the shared GUI.skin, not a copy.
	/// </summary>
	public void OnGUI () {
		if(canMenu){
			fontSize = Mathf.RoundToInt(Screen.width/50);
			GUI.depth = 1;
			
			float alpha = alphaMenu;
			Color color = GUI.color;
			// Setting GUI.color's alpha tints everything drawn afterwards, which is how the whole
			// menu fades.
			color.a = alpha;
			GUI.color = color;
			
			// Restored on each call because the side panels set the box background to null further
			// down.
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
			
			// The screen is split into fifths. The buttons sit in the second fifth and the panels
			// in the third, so at 1920 wide the buttons cover 384 to 768 and the panels 768 to
			// 1152, with a 5-pixel inset.
			GUI.Box(new Rect(Screen.width/5, 0, Screen.width/5, Screen.height), "");
			GUILayout.BeginArea(new Rect(Screen.width/5+5, 5, Screen.width/5-10, Screen.height-10));
				// The flexible space pushes the buttons to the bottom of the column.
				GUILayout.FlexibleSpace();
				if(GUILayout.Button("Begin")){
					credits = false;
					settings = false;
					// Loads the scene at build index 2.
					Application.LoadLevel(2);
				}
				if(GUILayout.Button("Settings")){
					// Each toggle clears the other flag, so settings and credits are never shown
					// together.
					settings = !settings;
					credits = false;
				}
				if(GUILayout.Button("Authors")){
					credits = !credits;
					settings = false;
				}
				if(GUILayout.Button("Quit")){
					credits = false;
					settings = false;
					Application.Quit();
				}
			GUILayout.EndArea();
			
			if(settings){
				float alpha_set = alphaMenu;
				Color color_set = GUI.color;
				color_set.a = alpha_set;
				GUI.color = color_set;
				// The side panels draw a box with no background. This skin change lasts until the
				// next OnGUI call resets it.
				GUI.skin.box.normal.background = null;
				GUI.Box(new Rect(Screen.width/5*2, 0, Screen.width/5, Screen.height), "");
				GUILayout.BeginArea(new Rect(Screen.width/5*2+5, 5, Screen.width/5-10, Screen.height-10));
					GUILayout.FlexibleSpace();
					GUILayout.Label("Resolution "+Screen.resolutions[(int)resolutionPointer].width.ToString("F0")+"x"+Screen.resolutions[(int)resolutionPointer].height.ToString("F0"));
					// The maximum matches Start's Length-0.001, so dragging never yields an index
					// equal to Length.
					resolutionPointer = GUILayout.HorizontalSlider(resolutionPointer, 0, Screen.resolutions.Length-0.001f);
					fullscreenToggle = GUILayout.Toggle(fullscreenToggle, "fullscreen");
					// Volume runs from 0 to 1 and is shown as a rounded percentage, so 0.456
					// displays as 46.
					GUILayout.Label("Sound "+(AudioListener.volume*100).ToString("F0"));
					// The slider changes the live volume at once; it is saved only when Apply is
					// pressed.
					AudioListener.volume = GUILayout.HorizontalSlider(AudioListener.volume, 0, 1);
					// Apply writes the same keys CheckScreen and CheckVolume read, storing
					// fullscreen as 1 or 0 to match CheckScreen's test.
					if(GUILayout.Button("Apply")){
						Screen.fullScreen = fullscreenToggle;
						Screen.SetResolution(Screen.resolutions[(int)resolutionPointer].width, Screen.resolutions[(int)resolutionPointer].height, fullscreenToggle);
						if(fullscreenToggle)PlayerPrefs.SetInt("screen_fullscreen", 1); else PlayerPrefs.SetInt("screen_fullscreen", 0);
						PlayerPrefs.SetInt("screen_width", Screen.resolutions[(int)resolutionPointer].width);
						PlayerPrefs.SetInt("screen_height", Screen.resolutions[(int)resolutionPointer].height);
						PlayerPrefs.SetFloat("sound_volume", AudioListener.volume);
						settings = false;
					}
				GUILayout.EndArea();
			}
			// This panel and the ones below share the settings panel's rectangle; when several
			// flags are on, later panels draw over earlier ones.
			if(controls){
				float alpha_con = alphaMenu;
				Color color_con = GUI.color;
				color_con.a = alpha_con;
				GUI.color = color_con;
				GUI.skin.box.normal.background = null;
				GUI.Box(new Rect(Screen.width/5*2, 0, Screen.width/5, Screen.height), "");
				GUILayout.BeginArea(new Rect(Screen.width/5*2+5, 5, Screen.width/5-10, Screen.height-10));
					GUILayout.FlexibleSpace();
					GUILayout.Label(controlsString);
				GUILayout.EndArea();
			}
			if(credits){
				float alpha_cred = alphaMenu;
				Color color_cred = GUI.color;
				color_cred.a = alpha_cred;
				GUI.color = color_cred;
				GUI.skin.box.normal.background = null;
				GUI.Box(new Rect(Screen.width/5*2, 0, Screen.width/5, Screen.height), "");
				GUILayout.BeginArea(new Rect(Screen.width/5*2+5, 5, Screen.width/5-10, Screen.height-10));
					GUILayout.FlexibleSpace();
					GUILayout.Label(creditsString);
				GUILayout.EndArea();
			}
			if(start_confirm){
				float alpha_start = alphaMenu;
				Color color_start = GUI.color;
				color_start.a = alpha_start;
				GUI.color = color_start;
				GUI.skin.box.normal.background = null;
				GUI.Box(new Rect(Screen.width/5*2, 0, Screen.width/5, Screen.height), "");
				GUILayout.BeginArea(new Rect(Screen.width/5*2+5, 5, Screen.width/5-10, Screen.height-10));
					GUILayout.FlexibleSpace();
					GUILayout.Label("START?");
					if(GUILayout.Button("YES")){
					}
				GUILayout.EndArea();
			}
			if(quit_confirm){
				float alpha_quit = alphaMenu;
				Color color_quit = GUI.color;
				color_quit.a = alpha_quit;
				GUI.color = color_quit;
				GUI.skin.box.normal.background = null;
				GUI.Box(new Rect(Screen.width/5*2, 0, Screen.width/5, Screen.height), "");
				GUILayout.BeginArea(new Rect(Screen.width/5*2+5, 5, Screen.width/5-10, Screen.height-10));
					GUILayout.FlexibleSpace();
					GUILayout.Label("QUIT?");
					// Application.Quit closes a built player; in the editor it has no effect.
					if(GUILayout.Button("YES"))Application.Quit();
				GUILayout.EndArea();
			}
		}
	}
}
