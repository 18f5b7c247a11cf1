/*
 * Plays random voice clips while the player is inside the trigger. RepeatVoice loops for the
 * object's lifetime, starting PlayVoice at random intervals, and canPlay keeps a new clip from
 * starting until the previous clip plus a delay has passed.
 */
using System;
using System.Collections;
using UnityEngine;
[System.Serializable]
public class TriggerNPCVoice : MonoBehaviour
{
	public Boolean inTrigger;
	private Boolean canPlay = true;
	public AudioSource audioSource;
	public AudioClip[] voice;
	public float volume = 1;
	private float pitch = 1;
	private float delayDefault = 10;
	private float delay = 10;
	private float duration = 1;
	public virtual void Start ()
	{
		delayDefault = delay;
		pitch = UnityEngine.Random.Range(0.9f, 1.1f);
		audioSource.pitch = pitch;
		StartCoroutine(RepeatVoice());
	}
	public virtual IEnumerator RepeatVoice ()
	{
		while (true)
		{
			if (inTrigger && canPlay)
			{
				StartCoroutine(PlayVoice());
			}
			// With delayDefault at 10, each wait is a random value from 5 to 15 seconds.
			delay = UnityEngine.Random.Range(delayDefault - delayDefault / 2, delayDefault + delayDefault / 2);
			yield return new WaitForSeconds(delay);
		}
	}
	public virtual IEnumerator PlayVoice ()
	{
		canPlay = false;
		audioSource.volume = volume;
		audioSource.clip = null;
		audioSource.Stop();
		audioSource.clip = voice[UnityEngine.Random.Range(0, voice.Length)];
		audioSource.Play();
		// Playback time shrinks as pitch rises: a 2 second clip at pitch 1.05 lasts about 1.9
		// seconds.
		duration = audioSource.clip.length / Mathf.Abs(pitch);
		yield return new WaitForSeconds(duration + delay);
		canPlay = true;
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
}
