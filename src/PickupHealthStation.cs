/*
 * A reusable health station with its own reserve, sized to the player's hit-point limit and shown
 * by a bar's y scale. Holding Use inside the trigger moves healthToAdd points from the reserve to
 * the player at most once per refillRate seconds. While the player is away, the reserve regains
 * stationHealthToAdd per refillStationRate seconds until full. Update drives both timers and eases
 * the bar toward the reserve.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PickupHealthStation : MonoBehaviour
{
    public HealthController healthController;
    int healthToAdd = 5;

    public Transform statusBar;
    float statusBarSpeed = 1;
    int stationHealth;
    int stationHealthLimit;
    int stationHealthToAdd = 1;

    public bool inTrigger = false;
    public Font font;
    float fontSize;
    bool isfull;
    float isfullDelay = 3;
    float refillRate = 0.25f;
    float nextRefillTime = 0;
    float refillStationRate = 1;
    float nextRefillStationTime = 0;

    public virtual void Start()
    {
        // The reserve starts full, equal to the player's limit, so a bar scale of 100 means 100
        // reserve points.
        stationHealth = healthController.HitPointsLimit;
        stationHealthLimit = healthController.HitPointsLimit;
        statusBar.localScale = new Vector3(statusBar.localScale.x, healthController.HitPointsLimit, statusBar.localScale.z);
    }

    public virtual void Update()
    {
        // The bar only animates while the reserve is below its limit, so it stops moving once a
        // refill reaches the limit.
        if (stationHealth < stationHealthLimit)
        {
            float statusLerpbar = Mathf.Lerp(statusBar.localScale.y, stationHealth, Time.deltaTime * statusBarSpeed);
            statusBar.localScale = new Vector3(statusBar.localScale.x, statusLerpbar, statusBar.localScale.z);
            // Refilling waits while the player is in the trigger, so drawing and regaining never
            // happen together.
            if (!inTrigger && !(Time.time <= nextRefillStationTime))
            {
                nextRefillStationTime = Time.time;
                stationHealth += stationHealthToAdd;
                nextRefillStationTime += refillStationRate;
            }
            // A negative reserve would pull the lerp below zero; the scale is held at zero
            // instead.
            if (!(statusBar.localScale.y > 0))
            {
                statusBar.localScale = new Vector3(statusBar.localScale.x, 0, statusBar.localScale.z);
            }
        }
        // GetButton is true on every held frame, so a coroutine starts each frame; the
        // nextRefillTime check inside limits the actual transfers.
        if (Time.timeScale != 0 && inTrigger && Input.GetButton("Use"))
        {
            StartCoroutine(AddHealth());
        }
    }

    public virtual IEnumerator AddHealth()
    {
        // Only a positive reserve is required, so 3 remaining points still transfer 5 and leave
        // -2.
        if (stationHealth > 0)
        {
            if (healthController.HitPoints < healthController.HitPointsLimit)
            {
                // With refillRate 0.25 this permits four transfers a second, which is 20 hit
                // points per second with the defaults.
                if (!(Time.time <= nextRefillTime))
                {
                    nextRefillTime = Time.time;
                    stationHealth -= healthToAdd;
                    healthController.HitPoints = healthController.HitPoints + healthToAdd;
                    nextRefillTime += refillRate;
                }
            }
            else
            {
                isfull = true;
                yield return new WaitForSeconds(isfullDelay);
                isfull = false;
            }
        }
    }

    public virtual void OnTriggerEnter(Collider Player)
    {
        if (Player.gameObject.tag == "Player")
        {
            inTrigger = true;
        }
    }

    public virtual void OnTriggerExit(Collider Player)
    {
        if (Player.gameObject.tag == "Player")
        {
            inTrigger = false;
        }
    }

    public virtual void OnGUI()
    {
        fontSize = Screen.width / 100;
        if (Time.timeScale != 0 && inTrigger)
        {
            GUI.depth = 1;
            int GUIColorTrans = 1;
            Color GUIColor = GUI.color;
            GUIColor.a = GUIColorTrans;
            GUI.color = GUIColor;
            GUI.skin.font = font;
            GUI.skin.label.fontSize = (int)fontSize;
            GUI.skin.label.alignment = TextAnchor.UpperCenter;
            GUI.Label(new Rect(0, Screen.height - Screen.height / 8, Screen.width, Screen.height), "HOLD E TO REFILL HEALTH");
        }
        if (Time.timeScale != 0 && isfull)
        {
            GUI.depth = 1;
            int GUIColorTrans = 1;
            Color GUIColor = GUI.color;
            GUIColor.a = GUIColorTrans;
            GUI.color = GUIColor;
            GUI.skin.font = font;
            GUI.skin.label.fontSize = (int)fontSize;
            GUI.skin.label.alignment = TextAnchor.UpperCenter;
            GUI.Label(new Rect(0, Screen.height / 8, Screen.width, Screen.height), "HEALTH IS FULL");
        }
    }
}
