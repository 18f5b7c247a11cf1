using UnityEngine;

/// <summary>
/// The menu's music, kept across scenes by DontDestroy. One random track of music plays when the
/// scene starts; the console's "super music" swaps in musicNotOriginal and plays again.
/// </summary>
[System.Serializable]
public class MenuMusic : MonoBehaviour {

	public AudioClip[] music;
	public AudioClip[] musicNotOriginal;

	void Start () {
		PlayMusic();
	}

	public void PlayMusic () {
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().clip = music[Random.Range(0, music.Length)];
		GetComponent<AudioSource>().Play();
	}
}
