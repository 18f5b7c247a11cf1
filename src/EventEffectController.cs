/*
 * Each frame, shows objectFX while canFX is set and hides it otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class EventEffectController : MonoBehaviour
{
    public bool canFX;
    public GameObject objectFX;

    public void Update()
    {
        if(canFX) objectFX.SetActive(true);
        else
        {
            objectFX.SetActive(false);
        }
    }
}
