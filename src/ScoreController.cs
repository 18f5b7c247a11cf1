/*
 * Plain holder of four public fields, with no methods.
 */
using UnityEngine;

[System.Serializable]
public class ScoreController : MonoBehaviour {

	public bool canContinue;
	public int eventCount;
	public int lastLevel;
	public int levelScore;
}
