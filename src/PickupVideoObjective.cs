/*
 * Works as a one-time video station that opens the next step. Use inside the trigger, while the
 * player is alive and in control, starts PlayVideo. That coroutine freezes player input, mutes the
 * MusicSource object and plays the movie with its sound for TimeMovie seconds. Afterwards it stops
 * the movie and sound, restores control and music, enables the collider and marker on
 * otherObjective, and unlocks an achievement chosen by baseNo. The object stays in the scene, but
 * its collider stays off, so it can be used only once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PickupVideoObjective : MonoBehaviour
{
	
	public bool canInput = true;
	
	public GameObject otherObjective;
	
	public bool inTrigger;
	
	private GameObject player;
	
	public Font font;

	private float fontSize;
	
	public MovieTexture Movie;
	private bool PlayMovie;
	
	public float TimeMovie = 10;
	private float AlphaMovie;
	
	private GameObject musicSource;

	/// <summary>
	/// Chooses the achievement at the end of PlayVideo: 1 gives Achievement3, 2 gives Achievement4,
	/// any other value gives none.
	/// </summary>
	public int baseNo = 1;
	
	private GameObject achievements;
	
	// Use this for initialization
	public void Start ()
	{
		player = GameObject.FindWithTag("Player");
		musicSource = GameObject.FindWithTag("MusicSource");
		achievements= GameObject.FindWithTag("Achievements");
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if(Time.timeScale != 0)
		{

		//System Input
		if(Time.timeScale != 0)
		{
		if(canInput && Time.timeScale != 0)
		{
			if(inTrigger)
			{
				if(Input.GetButtonDown("Use"))
				{
					//Play ObjectiveUse Stuff
					if(player.GetComponent<HealthController>().HitPoints>0 && player.GetComponent<PlayerMouseLook>().canControl)
					StartCoroutine(PlayVideo());
				}
			}
		}
		}
		}
	}
	
	public IEnumerator PlayVideo ()
	{
		
		player.GetComponent<SystemKojimaMessage>().canInput = false;
		player.GetComponent<PlayerMouseLook>().canControl = false;
		player.GetComponent<PlayerDynamics>().canControl = false;
		
		if(musicSource != null)
		{
			musicSource.GetComponent<AudioSource>().volume = 0;
		}
		
		Movie.Stop();
		PlayMovie = true;
		Movie.Play();

		
		collider.enabled = false;
		
		gameObject.GetComponent<UIMarker>().canShow = false;
		
		inTrigger = false;
		
		AlphaMovie = 1;
		
		audio.clip = null;
		audio.Stop();
		audio.clip = Movie.audioClip;
		audio.Play();
		
		yield return new WaitForSeconds(TimeMovie);
		
		PlayMovie = false;
		AlphaMovie = 0;
		
		// Movie and soundtrack are stopped here because this object is not destroyed after
		// playback.
		Movie.Stop();
		
		audio.clip = null;
		audio.Stop();
		
		player.GetComponent<SystemKojimaMessage>().canInput = true;
		player.GetComponent<PlayerMouseLook>().canControl = true;
		player.GetComponent<PlayerDynamics>().canControl = true;
		
		if(musicSource != null)
		{
			musicSource.GetComponent<AudioSource>().volume = 1;
		}
	
		// Turns on otherObjective's collider and marker, so the player can reach that objective's
		// trigger only after this video has run.
		OtherObjective();
		
		if(baseNo == 1)
		{
			achievements.GetComponent<Achievements>().Achievement3();
		}
		
		if(baseNo == 2)
		{
			achievements.GetComponent<Achievements>().Achievement4();
		}
	}
	
	public void OtherObjective ()
	{
		// otherObjective needs both a Collider and a UIMarker, or this throws and the achievement
		// below is skipped.
		otherObjective.collider.enabled = true;
		otherObjective.GetComponent<UIMarker>().canShow = true;
	}
	
	public void OnTriggerEnter (Collider Player)
	{
		if(Player.gameObject.tag == "Player")
		{
			inTrigger = true;
		}
	}

	public void OnTriggerExit (Collider Player)
	{
		if(Player.gameObject.tag == "Player")
		{
			inTrigger = false;	
		}
	}
	
	//Drawing GUI
	public void OnGUI()
	{
		if(Time.timeScale != 0)
		{
		if(inTrigger)
		{
			if(player.GetComponent<HealthController>().HitPoints>0 && player.GetComponent<PlayerMouseLook>().canControl)
			{
				// Integer division of the width, e.g. 1024/50 = 20.
				fontSize = Mathf.RoundToInt(Screen.width/50);
				//GUI Display Order to show above others set to 1
				GUI.depth = 1;
				
				//Text Opacity to 1 for full opacity
				float alpha = 1;
			    Color txt = GUI.color;
			    txt.a = alpha;
			    GUI.color = txt;
				
				GUI.skin.font = font;
				GUI.skin.label.fontSize = (int)fontSize;
				GUI.skin.label.alignment = TextAnchor.UpperCenter;
				
				//Printing Lables
				GUI.Label(new Rect(0,Screen.height-(Screen.height/8),Screen.width,Screen.height), "Press E to use");
			}
		}
		if(Time.timeScale != 0)
		{
		if(PlayMovie)
		{
				
				float alphamovie = AlphaMovie;
			    Color movie = GUI.color;
			    movie.a = alphamovie;
			    GUI.color = movie;
					
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), Movie, ScaleMode.StretchToFill);
		}
		}
		}
	}
}
