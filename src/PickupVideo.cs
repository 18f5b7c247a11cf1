/*
 * Plays a full-screen movie when the player presses Use inside this object's trigger. PlayVideo
 * freezes player input, mutes the object tagged MusicSource, starts the movie and routes its audio
 * clip through this object's AudioSource. After TimeMovie seconds it hands control back, restores
 * the music, adds one to the LikeCounter, unlocks Achievement2 and destroys Pickup. OnGUI draws
 * the prompt before use and the movie texture while PlayMovie is set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PickupVideo : MonoBehaviour
{
	
	public bool canInput = true;
	
	public GameObject Pickup;
	
	public bool inTrigger;
	
	private GameObject player;
	
	public Font font;

	private float fontSize;
	
	public MovieTexture Movie;
	private bool PlayMovie;
	
	/// <summary>
	/// Seconds of playback before control returns; it is set here, independently of the movie's own
	/// length.
	/// </summary>
	public float TimeMovie = 10;
	private float AlphaMovie;
	
	private GameObject musicSource;
	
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
		// Clearing canControl also blocks another Use press and hides the prompt, since Update and
		// OnGUI both require it.
		player.GetComponent<PlayerMouseLook>().canControl = false;
		player.GetComponent<PlayerDynamics>().canControl = false;
				
		if(musicSource != null)
		{
			musicSource.GetComponent<AudioSource>().volume = 0;
		}
		
		// Stopping first rewinds the movie so playback starts from its beginning.
		Movie.Stop();
		PlayMovie = true;
		Movie.Play();

		
		collider.enabled = false;
		
		gameObject.GetComponent<UIMarker>().canShow = false;
		
		inTrigger = false;
		
		AlphaMovie = 1;
		
		// The clip is cleared and stopped before the swap, so any sound already on this
		// AudioSource ends before the movie's soundtrack starts.
		audio.clip = null;
		audio.Stop();
		audio.clip = Movie.audioClip;
		audio.Play();
		
		yield return new WaitForSeconds(TimeMovie);
		
		PlayMovie = false;
		AlphaMovie = 0;
				
		player.GetComponent<SystemKojimaMessage>().canInput = true;
		player.GetComponent<PlayerMouseLook>().canControl = true;
		player.GetComponent<PlayerDynamics>().canControl = true;
		
		if(musicSource != null)
		{
			// Music returns to volume 1 whatever level it had before the movie.
			musicSource.GetComponent<AudioSource>().volume = 1;
		}
	
		player.GetComponent<LikeCounter>().likeCount = player.GetComponent<LikeCounter>().likeCount+1;
		achievements.GetComponent<Achievements>().Achievement2();
		
		Destroy(Pickup);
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
				
				// AlphaMovie is 1 for the whole playback; writing it into GUI.color makes the
				// stretched texture fully opaque over the game.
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
