/*
 * Writes commentsList entries, in order, into the TextMesh of each child of this object. Awake
 * counts the children and finds the scoreboard so that Start can read the level score and then
 * fill the texts.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GraffityController : MonoBehaviour
{
	public GameObject myScoreBoard;
	public int currentLevel;
	public int graffityCount;
	public String[] commentsList;
	public virtual void  GetArrayTextToTextMesh ()
	{
		if (commentsList != null)
		{
			for (int i = 0; i < graffityCount; i++)
			{
				// Stops at whichever is shorter, child count or list length; children past the
				// list end keep their text.
				if (commentsList.Length == i)
					break;
				transform.GetChild(i).gameObject.GetComponent<TextMesh>().text = commentsList[i];
			}
		}
	}
	public virtual void  Awake ()
	{
		myScoreBoard = GameObject.FindWithTag("ScoreBoard");
		graffityCount = transform.childCount;
	}
	public virtual void  Start ()
	{
		currentLevel = myScoreBoard.GetComponent<ScoreController>().levelScore;
		GetArrayTextToTextMesh();
	}
}
