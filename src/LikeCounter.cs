/*
 * Redraws the like count on a text mesh every frame and triggers the ninth achievement once, the
 * first time the count reaches 100.
 */
using System;
using UnityEngine;

[Serializable]
public class LikeCounter : MonoBehaviour
{
	public int likeCount;
	public TextMesh likeText;
	/// <summary>
	/// Set true in the constructor and cleared on the first trigger, so Achievement9 fires only
	/// once per instance.
	/// </summary>
	private bool canAchievement;
	private GameObject achievements;
	
	public LikeCounter ()
	{
		this.canAchievement = true;
	}
	
	void Start ()
	{
		this.achievements = GameObject.FindWithTag("Achievements");
	}
	
	void Update ()
	{
		this.likeText.text = "♡ " + this.likeCount.ToString();
		
		if (this.likeCount >= 100)
		{
			if (this.canAchievement)
			{
				this.canAchievement = false;
				this.achievements.GetComponent<Achievements>().Achievement9();
			}
		}
	}
}
