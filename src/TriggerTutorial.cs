/*
 * Shows one-time voiced tutorial hints when the player enters this trigger, but only while the
 * GameDataProgress object reports progress 5. The PlayerPrefs key skip_tutorial records how far
 * the hints have gone, and CheckSkipTutorial turns it into three gates. Each Play coroutine stores
 * a new value, shows its text through OnGUI while canControl is true, and hides the otherTutorial
 * objects for that time. The collider stays disabled until Start has decided whether hints can
 * run.
 */
using UnityEngine;
using System.Collections;

public class TriggerTutorial : MonoBehaviour
{

	public tutorialType Type = tutorialType.Map;

	public GameObject[] otherTutorial;
	/// <summary>
	/// Starts true, so the first ToggleOtherTutorial call hides every otherTutorial object and the
	/// second shows them again; each Play coroutine calls it in pairs.
	/// </summary>
	bool otherTutorialActivate = true;

	public Font font;
	float fontSize;

	public Texture2D boxBack;

	public MapController mapController;
	public WeaponController weaponController;

	public bool inTrigger;
	public bool canControl;

	/// <summary>
	/// Set only in Start and cleared on the first player entry, so each instance starts its hints
	/// at most once.
	/// </summary>
	bool canTutorial;

	public AudioSource TutorialAudioSource;

	public AudioClip TutorialMapSound;
	public AudioClip TutorialNoWeaponSound;
	public AudioClip TutorialFlashlightSound;

	public float tutorialMapDelay = 10f;
	public float tutorialNoWeaponDelay = 10f;
	public float tutorialFlashlightDelay = 10f;

	string tutorial_text;

	GameObject gameDataProgress;
	GameObject player;
	GameObject hermeticDoor;

	/// <summary>
	/// canTutorial1 gates the map hint, canTutorial2 the flashlight hint and canTutorial3 the
	/// no-weapon hint.
	/// </summary>
	bool canTutorial1;
	bool canTutorial2;
	bool canTutorial3;

	void  Awake (){
		CheckSkipTutorial ();
		// Disabled here so no trigger event arrives before Start has checked progress; Start
		// re-enables it only when progress is 5.
		this.GetComponent<Collider>().enabled = false;
	}

	IEnumerator  Start (){
		gameDataProgress = GameObject.FindWithTag("GameDataProgress");
		player = GameObject.FindWithTag("Player");

		// Any other progress leaves canTutorial false and the collider disabled.
		if (gameDataProgress.GetComponent<GameDataProgress>().currentProgress == 5) {
			canTutorial = true;

			yield return new WaitForSeconds (0.1f);
			this.GetComponent<Collider>().enabled = true;

			// The no-weapon trigger is moved onto the object tagged HermeticDoor, copying its
			// position and rotation.
			if (Type == tutorialType.NoWeapon) {
				hermeticDoor = GameObject.FindWithTag("HermeticDoor");
				this.transform.position = hermeticDoor.transform.position;
				this.transform.rotation = hermeticDoor.transform.rotation;
			}
		} else canTutorial = false;
	}

	/// <summary>
	/// Maps the stored value to the three gates: 0 (also what GetInt returns for a missing key)
	/// enables all, 1 drops the map hint, 2 also drops the flashlight hint and 3 drops all of them;
	/// any other value leaves the gates as they were.
	/// </summary>
	public void CheckSkipTutorial (){
		if (PlayerPrefs.GetInt("skip_tutorial") == 0) {
			canTutorial1 = true;
			canTutorial2 = true;
			canTutorial3 = true;
		}
		if (PlayerPrefs.GetInt("skip_tutorial") == 1) {
			canTutorial1 = false;
			canTutorial2 = true;
			canTutorial3 = true;
		}
		if (PlayerPrefs.GetInt("skip_tutorial") == 2) {
			canTutorial1 = false;
			canTutorial2 = false;
			canTutorial3 = true;
		}
		if (PlayerPrefs.GetInt("skip_tutorial") == 3) {
			canTutorial1 = false;
			canTutorial2 = false;
			canTutorial3 = false;
		}
	}

	public void ToggleOtherTutorial (){
		otherTutorialActivate = !otherTutorialActivate;
		foreach (GameObject tutorial in otherTutorial) {
			tutorial.SetActive(otherTutorialActivate);
		}
	}

	/// <summary>
	/// Storing 1 makes later CheckSkipTutorial calls keep canTutorial1 false.
	/// </summary>
	public IEnumerator PlayTutorialMap (){
		PlayerPrefs.SetInt("skip_tutorial", 1);
		ToggleOtherTutorial();
		tutorial_text = "ЧТОБЫ ОРИЕНТИРОВАТЬСЯ В СЕКТОРЕ - ИСПОЛЬЗУЙ КАРТУ (КЛАВИША TAB), ВЫХОД ИЗ СЕКТОРА ОБОЗНАЧЕН ОРАНЖЕВОЙ КОМНАТОЙ. НО ПЕРЕД ТЕМ КАК ТЫ ПОЙДЕШЬ ДАЛЬШЕ - ИЗУЧИ ПЛАН СЕКТОРА, ЗДЕСЬ ДОЛЖЕН БЫТЬ АРСЕНАЛ (ЗНАЧОК АВТОМАТА), АРСЕНАЛ ВСТРЕЧАЕТСЯ ТОЛЬКО В БЕЗОПАСНЫХ СЕКТОРАХ, ТАКИХ КАК ЭТОТ. ПОМИМО АРСЕНАЛА, ТЫ МОЖЕШЬ НАЙТИ МАГАЗИН (ЗНАЧОК ТЕЛЕЖКИ), В НЕМ ТЫ МОЖЕШЬ КУПИТЬ АПТЕЧКУ, АМУНИЦИЮ И ФЛАЕРЫ, В ОТЛИЧИЕ ОТ АРСЕНАЛА, МАГАЗИНЫ ВСТРЕЧАЮТСЯ В КАЖДОМ СЕКТОРЕ.";
		TutorialAudioSource.PlayOneShot (TutorialMapSound, 0.5f);
		canControl = true;
		yield return new WaitForSeconds (tutorialMapDelay);
		canControl = false;
		// Map control is handed on only if the player's look control is active when the hint ends.
		if (player.GetComponent<PlayerMouseLook>().canControl) mapController.canControl = true;
		ToggleOtherTutorial();
	}
	public IEnumerator PlayTutorialNoWeapon (){
		// Runs only when none of the three weapon slots is owned; otherwise nothing is stored or
		// shown.
		if (!weaponController.weapon1Has && !weaponController.weapon2Has && !weaponController.weapon3Has) {
			PlayerPrefs.SetInt("skip_tutorial", 3);
			ToggleOtherTutorial();
			tutorial_text = "ТЫ РЕШИЛ ИДТИ БЕЗ ОРУЖИЯ? ЕСЛИ ТЫ СЧИТАЕШЬ, ЧТО НАСТОЛЬКО КРУТ - ТО ВАЛЯЙ! НО Я, ВСЁ ЖЕ, РЕКОМЕНДУЮ ТЕБЕ КУПИТЬ ОРУЖИЕ В АРСЕНАЛЕ, ОТКРОЙ КАРТУ И НАЙДИ ЗНАЧОК АВТОМАТА.";
			TutorialAudioSource.PlayOneShot (TutorialNoWeaponSound, 0.5f);
			canControl = true;
			yield return new WaitForSeconds (tutorialNoWeaponDelay);
			canControl = false;
			ToggleOtherTutorial();
		}
	}
	public IEnumerator PlayTutorialFlashlight (){
		// Skipped entirely when the player's look control is off at the moment the coroutine
		// starts.
		if (player.GetComponent<PlayerMouseLook>().canControl) {
			PlayerPrefs.SetInt("skip_tutorial", 2);
			ToggleOtherTutorial();
			tutorial_text = "В ОСОБО ТЕМНЫХ МЕСТАХ ИСПОЛЬЗУЙ ФОНАРЬ (КЛАВИША F), ЕСЛИ ФОНАРЯ НЕДОСТАТОЧНО - ИСПОЛЬЗУЙ ФЛАЕРЫ (КЛАВИША G).";
			TutorialAudioSource.PlayOneShot (TutorialFlashlightSound, 0.5f);
			canControl = true;
			yield return new WaitForSeconds (tutorialFlashlightDelay);
			canControl = false;
			ToggleOtherTutorial();
		}
	}

	/// <summary>
	/// Declared as a coroutine so Unity can run the 30 second wait inside the trigger callback.
	/// </summary>
	public IEnumerator OnTriggerEnter ( Collider Player  ){
		if (Player.gameObject.tag == "Player"){
			inTrigger = true;
			if (canTutorial){
				canTutorial = false;
				
				// Map and no-weapon hints start at once, each only for its own Type and gate.
				if (Type == tutorialType.Map && canTutorial1) StartCoroutine ( PlayTutorialMap() );
				if (Type == tutorialType.NoWeapon && canTutorial3) StartCoroutine ( PlayTutorialNoWeapon() );
				
				// The flashlight hint follows 30 s after entry for either Type, gated by
				// canTutorial2 as stored by then, so another trigger's hints are not replayed.
				yield return new WaitForSeconds (30);
				
				CheckSkipTutorial ();
				if (canTutorial2) StartCoroutine ( PlayTutorialFlashlight() );
			}
		}
	}

	public void OnTriggerExit ( Collider Player  ){
		if (Player.gameObject.tag == "Player") inTrigger = false;
	}

	public void OnGUI (){
		// Draws only while a hint coroutine holds canControl and the game is not paused, and only
		// while the player is alive with look control.
		if (Time.timeScale != 0 && canControl) {
			if (player.GetComponent<HealthController>().HitPoints > 0 && player.GetComponent<PlayerMouseLook>().canControl) {
				// Integer division: a 1920 pixel wide screen gives 1920/100 = 19 points.
				fontSize = Mathf.RoundToInt(Screen.width / 100);
				GUI.depth = 1;
				GUI.skin.box.normal.background = boxBack;
				Color guiColor = GUI.color;
				guiColor.a = 1;
				GUI.color = guiColor;
				GUI.skin.font = font;
				GUI.skin.box.fontSize = (int) fontSize;
				GUI.skin.label.fontSize = (int) fontSize;
				GUI.skin.box.alignment = TextAnchor.MiddleCenter;
				GUI.skin.label.alignment = TextAnchor.MiddleCenter;
				// Centres a box half the screen in each direction: on 1920x1080 it sits at (480,
				// 270) with size 960x540; the text area is inset 5 pixels on every side.
				GUI.Box(new Rect((Screen.width-(Screen.width / 2))/2, (Screen.height-(Screen.height / 2))/2, Screen.width / 2, Screen.height / 2), "");
				GUILayout.BeginArea(new Rect((Screen.width-(Screen.width / 2))/2+5, (Screen.height-(Screen.height / 2))/2+5, Screen.width / 2-10, Screen.height / 2-10));
				// Flexible space before the label pushes the text to the bottom of the area.
				GUILayout.FlexibleSpace();
				GUILayout.Label(tutorial_text);
				GUILayout.EndArea();
			}
		}
	}
}
