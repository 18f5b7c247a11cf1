/*
 * A one-shot health pickup. While the player is inside the trigger and the game is not paused,
 * pressing Use adds healthToAdd to the linked HealthController and destroys the Pickup object. If
 * hit points are already at the limit, a full-health notice shows for isfullDelay seconds instead.
 * OnGUI draws the press prompt and that notice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PickupHealth : MonoBehaviour
{
    public GameObject Pickup;
    public HealthController healthController;
    public int healthToAdd = 25;
    /// <summary>
    /// Set only by trigger events from objects tagged Player.
    /// </summary>
    public bool inTrigger = false;
    public Font font;
    float fontSize;
    bool isfull;
    float isfullDelay = 3;

    public virtual void Update()
    {
        if (Time.timeScale != 0 && inTrigger && Input.GetButtonDown("Use"))
        {
            StartCoroutine(AddHealth());
        }
    }

    public virtual IEnumerator AddHealth()
    {
        if (healthController.HitPoints < healthController.HitPointsLimit)
        {
            healthController.HitPoints = healthController.HitPoints + healthToAdd;
            Destroy(Pickup);
        }
        else
        {
            isfull = true;
            // Pressing again while full starts a new coroutine, but the first one still clears
            // isfull at the end of its own wait.
            yield return new WaitForSeconds(isfullDelay);
            isfull = false;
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
        // Integer division: a 1920-pixel-wide screen gives size 19.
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
            // The prompt sits one eighth of the height above the bottom, for example y 945 on a
            // 1080 screen; the notice below uses y 135.
            GUI.Label(new Rect(0, Screen.height - Screen.height / 8, Screen.width, Screen.height), "PRESS E TO PICKUP " + healthToAdd + " HEALTH");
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
