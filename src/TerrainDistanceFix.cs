/*
 * Sets the active terrain's base map distance to 10000 on every frame.
 */
using UnityEngine;

[System.Serializable]
public class TerrainDistanceFix : MonoBehaviour
{
	public virtual void Update ()
	{
		Terrain.activeTerrain.basemapDistance = 10000;
	}
}
