/*
 * Each AchievementN method passes its number to Unlock. Unlock sets the PlayerPrefs flag, fills
 * the notice text and moves hideTime ahead. OnGUI draws that text centred near the top only while
 * Time.time is below hideTime.
 */
using UnityEngine;

/// <summary>
/// Unlocks each achievement once: it is stored in PlayerPrefs as "achievement_N" = 1 and announced
/// on screen for showTime seconds. Unlocking it again changes nothing.
/// </summary>
[System.Serializable]
public class Achievements : MonoBehaviour {

	public Font font;
	private float fontSize;
	public float showTime = 5;
	private string achievementString = string.Empty;
	private float hideTime;

	public void Achievement1 () { Unlock(1); }
	public void Achievement2 () { Unlock(2); }
	public void Achievement3 () { Unlock(3); }
	public void Achievement4 () { Unlock(4); }
	public void Achievement6 () { Unlock(6); }
	public void Achievement7 () { Unlock(7); }
	public void Achievement8 () { Unlock(8); }
	public void Achievement9 () { Unlock(9); }

	void Unlock (int number) {
		if (PlayerPrefs.GetInt("achievement_" + number) == 1) return;
		PlayerPrefs.SetInt("achievement_" + number, 1);
		achievementString = "ACHIEVEMENT " + number + " UNLOCKED";
		// Another unlock during a notice replaces its text and restarts the full showTime.
		hideTime = Time.time + showTime;
	}

	void OnGUI () {
		if (Time.time < hideTime) {
			// The font size is a fiftieth of the screen width, in whole pixels: 1920 / 50 gives
			// 38.
			fontSize = Mathf.RoundToInt(Screen.width / 50);
			GUI.depth = 0;
			Color color = GUI.color;
			color.a = 1;
			GUI.color = color;
			GUI.skin.font = font;
			GUI.skin.label.fontSize = (int)fontSize;
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			GUI.Label(new Rect(0, Screen.height / 16, Screen.width, Screen.height), achievementString);
		}
	}
}
