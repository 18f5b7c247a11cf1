/*
 * Shows a two-line logo in black text that fades in either 30 seconds after start or as soon as
 * Cancel or Jump is pressed, whichever comes first. canLogo guards each trigger, so ShowLogo
 * starts once. ShowLogo waits one second and then sets the alpha target that Update eases toward.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class MenuLogo : MonoBehaviour
{
	public Font font;
	private float fontSize;
	private float alphaLogo;
	private float alphaLogoCur;
	private bool canLogo;
	private string[] logoPart1;
	private string[] logoPart2;
	private string logoPart1Cur;
	private string logoPart2Cur;
	
    IEnumerator Start()
    {
		this.logoPart1 = new string[] {"M A N"};
		this.logoPart2 = new string[] {"S T A N D I N G"};
		// Each array holds one entry, so Range(0, 1) picks index 0.
		this.logoPart1Cur = this.logoPart1[UnityEngine.Random.Range(0, this.logoPart1.Length)];
		this.logoPart2Cur = this.logoPart2[UnityEngine.Random.Range(0, this.logoPart2.Length)];
        yield return new WaitForSeconds(30f);
		
		// Skipped if a key press already started the logo during the 30-second wait.
		if (!this.canLogo)
		{
			this.canLogo = true;
			StartCoroutine(this.ShowLogo());
		}
    }
	
	void Update ()
	{
		if (Input.GetButtonDown("Cancel")) if (!this.canLogo)
		{
			this.canLogo = true;
			StartCoroutine(this.ShowLogo());
		}
		
		if (Input.GetButtonDown("Jump")) if (!this.canLogo)
		{
			this.canLogo = true;
			StartCoroutine(this.ShowLogo());
		}
		
		if (this.canLogo)
		{
			// Alpha stays at 0 during ShowLogo's one-second delay, because the target is still 0.
			// It then eases toward 1 by deltaTime*0.5 of the gap each frame.
			this.alphaLogo = Mathf.Lerp(this.alphaLogo, this.alphaLogoCur, Time.deltaTime * 0.5f);
		}
	}
	
	IEnumerator ShowLogo ()
	{
		yield return new WaitForSeconds(1f);
		this.alphaLogoCur = 1f;
	}
	
	void OnGUI ()
	{
		if (this.canLogo)
		{
			// Integer division: a width of 1920 gives 128. The second label is offset down by this
			// size so the two lines stack.
			this.fontSize = Mathf.RoundToInt(Screen.width / 15);
			GUI.depth = 0;
			GUI.skin.font = this.font;
			GUI.color = new Color(0f, 0f, 0f, this.alphaLogo);
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			GUI.skin.label.fontSize = (int)this.fontSize;
			GUI.Label(new Rect(0f, Screen.height / 4, Screen.width, Screen.height), this.logoPart1Cur);
			GUI.Label(new Rect(0f, Screen.height / 4 + this.fontSize, Screen.width, Screen.height), this.logoPart2Cur);
		}
	}
}
