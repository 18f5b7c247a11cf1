/*
 * Loads the scene whose build index is one past the current scene, draws a bar along the bottom
 * edge that grows with load progress, and destroys itself once loading finishes.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class LoadingScreen : MonoBehaviour
{
	private AsyncOperation async;
	private float progress;
	public Texture2D loadingBar;
	
	IEnumerator Start ()
	{
		this.async = Application.LoadLevelAsync(Application.loadedLevel + 1);
		yield return this.async;
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	void Update ()
	{
		// Progress is scaled to 0–100. For example, 0.5 becomes 50, so the bar drawn in OnGUI
		// spans half the screen width.
		this.progress = this.async.progress * 100f;
	}
	
	void OnGUI ()
	{
		GUI.depth = 1;
		var color = GUI.color;
		color.a = 1f;
		GUI.color = color;
		GUI.DrawTexture(new Rect(0f, Screen.height - 40f, this.progress * Screen.width / 100f, 40f), this.loadingBar);
	}
}
