/*
 * Plays background music on an object tagged MusicSource; without one, nothing plays. For the
 * first 5 seconds Update fades that source toward silence, then Start clears its clip and, after
 * one delay, hands off to RepeatMusic. RepeatMusic loops forever and starts PlayMusic only when
 * canPlay is true. PlayMusic keeps canPlay false until its clip plus the current delay has passed,
 * so tracks never overlap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MusicController : MonoBehaviour
{
    public AudioClip[] music;
    public AudioClip[] musicOriginal;
    public AudioClip[] musicNotOriginal;
    GameObject musicSource;
    float duration = 1;
    bool muteOnStart = true;
    bool canPlay = true;
    float delayDefault = 30;
    float delay = 30;

    public virtual IEnumerator Start()
    {
        // Only the musicOriginal set is used as the playlist here.
        music = musicOriginal;
        musicSource = GameObject.FindWithTag("MusicSource");
        delayDefault = delay;
        if (musicSource != null)
        {
            yield return new WaitForSeconds(5);
            muteOnStart = false;
            musicSource.GetComponent<AudioSource>().clip = null;
            musicSource.GetComponent<AudioSource>().Stop();
            yield return new WaitForSeconds(delay);
            StartCoroutine(RepeatMusic());
        }
    }

    public virtual IEnumerator RepeatMusic()
    {
        while (true)
        {
            if (canPlay)
            {
                StartCoroutine(PlayMusic());
            }
            // The gap is drawn between half and one and a half times delayDefault; with 30 that is
            // 15 to 45 seconds.
            delay = UnityEngine.Random.Range(delayDefault - delayDefault / 2, delayDefault + delayDefault / 2);
            yield return new WaitForSeconds(delay);
        }
    }

    public virtual IEnumerator PlayMusic()
    {
        canPlay = false;
        musicSource.GetComponent<AudioSource>().volume = 1;
        musicSource.GetComponent<AudioSource>().clip = null;
        musicSource.GetComponent<AudioSource>().Stop();
        musicSource.GetComponent<AudioSource>().clip = music[UnityEngine.Random.Range(0, music.Length)];
        musicSource.GetComponent<AudioSource>().Play();
        duration = musicSource.GetComponent<AudioSource>().clip.length;
        // Uses the delay last set by RepeatMusic, so a silence follows each track before canPlay
        // reopens.
        yield return new WaitForSeconds(duration + delay);
        canPlay = true;
    }

    public virtual void Update()
    {
        if (musicSource != null && muteOnStart)
        {
            musicSource.GetComponent<AudioSource>().volume = Mathf.Lerp(musicSource.GetComponent<AudioSource>().volume, 0, Time.deltaTime * 1f);
        }
    }
}
