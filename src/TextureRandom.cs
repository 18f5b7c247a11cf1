/*
 * At start, gives this object's material one texture picked at random from myTextures.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[System.Serializable]
public class TextureRandom : MonoBehaviour
{
	public Texture2D[] myTextures;
	
	public virtual void Start ()
	{ 
		renderer.material.mainTexture = myTextures[Random.Range(0, myTextures.Length)];
	}
}
