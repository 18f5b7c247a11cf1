/*
 * Swaps the music on the shared MusicSource object, either when the player enters the trigger or,
 * if needUse is set, on a Use press inside it. PlayMusic fades out, changes the clip and fades
 * back in, while Update eases the volume toward currentVolume until canPlay is cleared.
 */
using System;
using System.Collections;
using UnityEngine;
[System.Serializable]
public class TriggerMusicPlay : MonoBehaviour
{
	public Boolean canInput = true;
	public Boolean canPlay = true;
	public Boolean needUse;
	public AudioClip Music;
	private float currentVolume = 0.5f;
	private GameObject musicSource;
	public Boolean inTrigger;
	public virtual void Start ()
	{
		musicSource = GameObject.FindWithTag("MusicSource");
	}
	public virtual void Update ()
	{
		if (canPlay)
		{
			musicSource.GetComponent<AudioSource>().volume = Mathf.Lerp(musicSource.GetComponent<AudioSource>().volume, currentVolume, Time.deltaTime * 0.25f);
		}
		if (Time.timeScale != 0 && canInput && Time.timeScale != 0 && inTrigger && Input.GetButtonDown("Use") && needUse)
		{
			StartCoroutine(PlayMusic());
		}
	}
	public virtual IEnumerator PlayMusic ()
	{
		// Turning off canInput makes the swap run only once.
		canInput = false;
		currentVolume = 0;
		yield return new WaitForSeconds(10);
		musicSource.GetComponent<AudioSource>().Stop();
		currentVolume = 0.5f;
		musicSource.GetComponent<AudioSource>().clip = Music;
		musicSource.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(10);
		// After this, Update no longer adjusts the volume.
		canPlay = false;
	}
	public virtual void OnTriggerEnter ( Collider Player  )
	{
		if (Player.gameObject.tag == "Player")
		{
			inTrigger = true;
			if (canInput && !needUse)
			{
				StartCoroutine(PlayMusic());
			}
		}
	}
	public virtual void OnTriggerExit ( Collider Player  )
	{
		if (Player.gameObject.tag == "Player")
		{
			inTrigger = false;
		}
	}
}
