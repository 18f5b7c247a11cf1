using System;
using UnityEngine;

[Serializable]
public class GameDataProgress : MonoBehaviour
{
    //Assign in editor
    //Can also show stuff from this script
    public int currentProgress=10;
    public TextMesh progressText;

	// Use this for initialization
	void Start()
    {
        // Alpha 0.025 leaves the text barely visible.
        progressText.color=new Color(1,1,1,0.025f);
        // Set once here; later progress changes do not update this text.
        progressText.text="SECTOR "+currentProgress;
    }
}
