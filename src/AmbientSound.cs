/*
 * Plays one randomly chosen clip as a self-removing ambient sound. Start fades it in over the
 * first third of the clip, holds it at full volume for the second third, fades it out over the
 * last third, and then destroys the object. Update drives each fade from tracker and the volume
 * bounds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AmbientSound : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip[] Sound;
    public AmbientSoundController ambientSoundController;
    private float volume = 1f;
    private float duration = 1f;
    private float tracker;
    private float volumeMin;
    private float volumeMax;
    IEnumerator Start()
    {
		audioSource.volume = 0;
        audioSource.clip = Sound[Random.Range(0, Sound.Length)];
        audioSource.Play();
        // A 9 s clip gives 3 s per phase.
        duration = audioSource.clip.length/3;
        tracker = 0f;
        volumeMin = 0f;
        volumeMax = volume;
        yield return new WaitForSeconds(duration * 2);
        tracker = 0f;
        volumeMin = volume;
        volumeMax = 0f;
        yield return new WaitForSeconds(duration);
        Destroy(gameObject);
    }
    void Update()
    {
        // Lerp clamps tracker to 0..1, so the volume rests at volumeMax once a phase finishes.
        audioSource.volume = Mathf.Lerp(volumeMin, volumeMax, tracker);
        if (tracker < 1f)
            tracker += Time.deltaTime / duration;
    }
    void OnDestroy()
    {
        // Frees one slot so the controller can spawn another sound.
        ambientSoundController.curCount--;
    }
}
