/*
 * Ends the level when the player presses Use inside this trigger. Update calls LoadLevel, which
 * loads the scene at the next build index in the background, and OnGUI then switches from the
 * prompt line to a loading bar driven by progress.
 */
using System;
using UnityEngine;
[System.Serializable]
public partial class TriggerLevelEnd : MonoBehaviour
{
	public Boolean canInput = true;
	public Texture2D loadingBar;
	public Boolean inTrigger;
	private GameObject player;
	private GameObject player_camera;
	private GameObject player_uicamera;
	private GameObject game_data_save_load;
	private GameObject game_data_progress;
	public Font font;
	private float fontSize;
	private Boolean loading;
	private AsyncOperation async;
	private float progress;
	public virtual void Start ()
	{
		player = GameObject.FindWithTag("Player");
		player_camera = GameObject.FindWithTag("MainCamera");
		player_uicamera = GameObject.FindWithTag("UICamera");
		game_data_save_load = GameObject.FindWithTag("GameDataSaveLoad");
		game_data_progress = GameObject.FindWithTag("GameDataProgress");
	}
	public virtual void Update ()
	{
		if (Time.timeScale != 0 && canInput && Time.timeScale != 0 && inTrigger && Input.GetButtonDown("Use") && player.GetComponent<HealthController>().HitPoints > 0)
		{
			// Cleared first so later Use presses do not call LoadLevel again while the player is
			// still inside.
			inTrigger = false;
			LoadLevel();
		}
		if (loading)
		{
			// AsyncOperation.progress runs from 0 to 1, so this stores a percentage: 0.45 becomes
			// 45.
			progress = async.progress * 100;
		}
	}
	public virtual void OnTriggerEnter ( Collider Player  )
	{
		if (Player.gameObject.tag == "Player")
		{
			inTrigger = true;
		}
	}
	public virtual void OnTriggerExit ( Collider Player  )
	{
		if (Player.gameObject.tag == "Player")
		{
			inTrigger = false;
		}
	}
	public virtual void OnGUI ()
	{
		// Once loading starts the prompt is no longer drawn, whatever the trigger state.
		if (!loading)
		{
			if (Time.timeScale != 0 && inTrigger && player.GetComponent<HealthController>().HitPoints > 0)
			{
				fontSize = Mathf.RoundToInt(Screen.width / 50);
				GUI.depth = 1;
				float alpha = 1;
				Color color = GUI.color;
				color.a = alpha;
				GUI.color = color;
				GUI.skin.font = font;
				GUI.skin.label.fontSize = (int)fontSize;
				GUI.skin.label.alignment = TextAnchor.UpperCenter;
				GUI.Label(new Rect(0f, Screen.height - Screen.height / 8, Screen.width, Screen.height), "PRESS E TO LEAVE SECTOR");
			}
		}
		else
		{
			GUI.depth = 1;
			float alpha2 = 1;
			Color color2 = GUI.color;
			color2.a = alpha2;
			GUI.color = color2;
			// Bar width scales the percentage to the screen: 45 on a 1920 wide screen draws 864
			// pixels, 20 pixels tall along the bottom edge.
			GUI.DrawTexture(new Rect(0f, Screen.height - 20, progress * Screen.width / 100, 20), loadingBar);
		}
	}
	/// <summary>
	/// Starts loading the next scene in the background; OnGUI then draws its progress.
	/// </summary>
	public virtual void LoadLevel ()
	{
		async = Application.LoadLevelAsync(Application.loadedLevel + 1);
		loading = true;
	}
}
