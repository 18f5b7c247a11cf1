/*
 * Fades the charge light linearly from its starting intensity to zero over timeDestroy seconds,
 * the same delay after which chargeObject is destroyed.
 */
using System;
using UnityEngine;

[Serializable]
public class FlareObject : MonoBehaviour
{
    public GameObject chargeObject;
    public Light chargeLight;
    float chargeLightInitialIntensity;
    public float timeDestroy=30;
    float tracker;

	void Start()
    {
        chargeLightInitialIntensity=chargeLight.intensity;
        tracker=0;
        Destroy(chargeObject,timeDestroy);
    }

    void Update()
    {
        chargeLight.intensity=Mathf.Lerp(chargeLightInitialIntensity,0,tracker);
        // tracker grows by 1/timeDestroy per second, so with 30 it reaches 1 after 30 seconds.
        if(tracker<1) tracker+=Time.deltaTime/timeDestroy;
    }
}
