/*
 * Shows an intro screen: a full-screen black texture with one randomly chosen quote that fades in,
 * holds, then fades out, timed by a coroutine. Pressing Cancel or Jump clears canText, which hides
 * the screen and stops the fade. canText is the switch that Update, OnGUI and ShowText all read.
 * If the 30-second sequence ends without being skipped, Achievement1 is awarded.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class MenuIntroduction : MonoBehaviour
{
	public Font font;
	private float fontSize;
	private float alphaText1;
	private float alphaText2;
	private float alphaText3;
	private float alphaText1Cur;
	private float alphaText2Cur;
	private float alphaText3Cur;
	/// <summary>
	/// True from construction. It becomes false on skip input or at the end of ShowText, and
	/// nothing is drawn after that.
	/// </summary>
	private bool canText;
	private bool canIntroduction1;
	private bool canIntroduction2;
	private bool canIntroduction3;
	private string[] textIntroductions;
	private string textIntroduction1;
	public Texture2D black;
	private GameObject achievements;
	
	public MenuIntroduction ()
	{
		this.canText = true;
	}
	
	void Start ()
	{
		this.textIntroductions = new string[] {
			"ПРЕЖДЕ ЧЕМ СКАЗАТЬ ЧТО-ТО, ПРОСЕЙТЕ СВОЮ МЫСЛЬ ЧЕРЕЗ ТРИ СИТА: СИТО ПРАВДЫ, СИТО ДОБРОДЕТЕЛИ И СИТО-ХУИТО.",
			"НИЗКОРОСЛЫЙ, УЗКОПЛЕЧИЙ, ШИРОКОБЕДРЫЙ ПОЛ МОГ НАЗВАТЬ ПРЕКРАСНЫМ ТОЛЬКО ОТУМАНЕННЫЙ ПОЛОВЫМ ПОБУЖДЕНИЕМ РАССУДОК МУЖЧИНЫ: ВСЯ ЕГО КРАСОТА И КРОЕТСЯ В ЭТОМ ПОБУЖДЕНИИ.",
			"ПРИ СОЗДАНИИ ДЕВУШЕК ПРИРОДА БИЛА НА ТО, ЧТО В ДРАМАТУРГИЧЕСКОМ СМЫСЛЕ НАЗЫВАЕТСЯ ТРЕСКУЧИМ ЭФФЕКТОМ.",
			"ЖЕНЩИНЫ УБЕЖДЕНЫ В ДУШЕ СВОЕЙ, ЧТО НАЗНАЧЕНИЕ МУЖЧИН — ЗАРАБАТЫВАТЬ ДЕНЬГИ, А ИХ — ТРАТИТЬ, ЕСЛИ ВОЗМОЖНО — ЕЩЁ ПРИ ЖИЗНИ МУЖА ИЛИ ЖЕ, ПО КРАЙНЕЙ МЕРЕ, ПОСЛЕ ЕГО СМЕРТИ."
		};
		// Random.Range with int arguments excludes the upper bound, so with four strings the index
		// is 0 to 3.
		this.textIntroduction1 = this.textIntroductions[UnityEngine.Random.Range(0, this.textIntroductions.Length)];
		
		if (this.canText)
		{
			StartCoroutine(this.ShowText());
		}
		
		this.achievements = GameObject.FindWithTag("Achievements");
	}
	
	void Update ()
	{
		// Skipping only clears the flag. ShowText keeps running, but its achievement check then
		// fails.
		if (Input.GetButtonDown("Cancel")) if (this.canText) this.canText = false;
		if (Input.GetButtonDown("Jump")) if (this.canText) this.canText = false;
		
		if (this.canText)
		{
			if (this.canIntroduction1)
			{
				// Eases the alpha toward its target by deltaTime*0.5 of the remaining gap each
				// frame. At 60 fps that is about 0.8% per frame, so the fade is slow and never
				// exactly reaches the target.
				this.alphaText1 = Mathf.Lerp(this.alphaText1, this.alphaText1Cur, Time.deltaTime * 0.5f);
			}
		}
	}
	
	IEnumerator ShowText ()
	{
		this.canIntroduction1 = true;
		this.alphaText1Cur = 1f;
		// The text eases toward full opacity for 20 seconds, then toward zero for 10 seconds.
		yield return new WaitForSeconds(20f);
		this.alphaText1Cur = 0f;
		yield return new WaitForSeconds(10f);
		
		// canText is still true here only when the player sat through the whole intro without
		// skipping.
		if (this.canText)
		{
			this.achievements.GetComponent<Achievements>().Achievement1();
		}
		
		this.canText = false;
	}
	
	void OnGUI ()
	{
		if (this.canText)
		{
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.black);
			// Screen.width / 50 is integer division. For example, a width of 1920 gives 38 before
			// rounding.
			this.fontSize = Mathf.RoundToInt(Screen.width / 50);
			GUI.depth = 0;
			GUI.skin.font = this.font;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.skin.label.fontSize = (int)this.fontSize;
			
			if (this.canIntroduction1)
			{
				var color = GUI.color;
				color.a = this.alphaText1;
				GUI.color = color;
				GUI.Label(new Rect(0f, 0f, Screen.width, Screen.height), this.textIntroduction1);
			}
		}
	}
}
