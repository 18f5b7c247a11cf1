using UnityEngine;

/// <summary>
/// The rake that PickupController places: Use inside its trigger hands the player the rake through
/// the player's WeaponController and removes the pickup.
/// </summary>
[System.Serializable]
public class PickupRake : MonoBehaviour
{
    public bool inTrigger = false;
    WeaponController weaponController;

    public virtual void Start()
    {
        weaponController = GameObject.FindWithTag("Player").GetComponentInChildren<WeaponController>();
    }

    public virtual void Update()
    {
        if (Time.timeScale != 0 && inTrigger && Input.GetButtonDown("Use"))
        {
            // Started on the WeaponController, as this object is gone before the rake is drawn.
            weaponController.StartCoroutine(weaponController.GetWeapon0Rake());
            Destroy(gameObject);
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
}
