/*
 * Drives a hitscan gun. On each frame while Selected, Update caps the reserve, picks HUD textures
 * and colours for the reserve and the magazine, reads the Fire and Reload buttons, and tracks a
 * trigger-time value. Fire input goes through SingleFire, which limits the fire rate and starts
 * the Fire coroutine. Fire raycasts, spawns effects and decals, sends ApplyDamage, plays sound and
 * animation, applies KickBack and spends one round. An empty magazine leads through OutOfAmmo into
 * the Reload coroutine, whose Reloading flag blocks firing and further reloads until its wait
 * ends. OnGUI draws a centred crosshair scaled to the screen width.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class SystemWeapon3 : MonoBehaviour
{
    public bool canInput;

    public bool Selected;

    public bool SingleModeFire;

    public bool AutomaticModeFire;

    public Transform Muzzle;

    public AudioSource WeaponAudioSource;

    public AudioClip[] FireSound;

    public AudioClip ReloadSound;

    public AudioClip DryFireSound;

    public GameObject WeaponObjectAnimation;

    public string FireAnimation;

    public string ReloadAnimation;

    public float DamageWeapon;

    public LayerMask Layer;

    public Weapon3AmmoEnum AmmoMode;

    public Texture[] AmmoTexture;

    public Material AmmoMaterial;

    bool low_rounds;

    bool low_ammo;

    Color color;

    float duration;

    float red;

    float green;

    float blue;

    float alpha;

    public Texture[] RoundsTexture;

    public Material RoundsMaterial;

    /// <summary>
    /// Rounds currently in the magazine. Fire spends one per shot, and Reload refills it up to
    /// Bullets.
    /// </summary>
    public int Ammo;

    /// <summary>
    /// Magazine capacity. Reload refills Ammo to this value, and Update measures Ammo against it as
    /// a percentage.
    /// </summary>
    int Bullets;

    /// <summary>
    /// Reserve. In Clips mode it counts whole magazines and each reload spends one. In Bullets mode
    /// it counts loose rounds and a reload spends only the missing count. Update caps it at
    /// RoundsLimit.
    /// </summary>
    public int Rounds;

    public int RoundsLimit;

    public float FireRate;

    float FireRateDefault;

    public float ReloadTime;

    public float ReloadAnimationSpeed;

    public float Range;

    public float FireForce;

    public Transform KickRoot;

    public Transform KickCamRoot;

    float KickRollback;

    float KickUpside;

    float KickSideways;

    float KickCamUpside;

    float KickCamSideways;

    public GameObject UntaggedDecal;

    public GameObject WaterDecal;

    public GameObject EnemyDecal;

    float BaseAccuracy;

    float AccuracyIncreaseOverTime;

    float AccuracyDecreaseOverTime;

    float MaximumAccuracy;

    /// <summary>
    /// Grows on frames where IsFiring is set and shrinks on other frames. Update keeps it between
    /// BaseAccuracy and MaximumAccuracy.
    /// </summary>
    float TriggerTime;

    /// <summary>
    /// Set for the duration of a reload's wait. While it is set, SingleFire refuses to fire and
    /// Reload returns at once.
    /// </summary>
    public bool Reloading;

    int LastFrameShot;

    /// <summary>
    /// Game time before which SingleFire starts no new shot. Each shot sets it FireRate seconds
    /// ahead.
    /// </summary>
    float NextFireTime;

    bool IsFiring;

    public Transform MuzzleFlashSource;

    public GameObject MuzzleFlash;

    public GameObject MuzzleFlashTrail;

    public Rigidbody Shell;

    public Transform ShellSource;

    public float ShellDelay;

    float changeFireRate;

    float nextChangeFireTime;

    public bool showCrosshair;

    public Texture2D crosshair;

    float transparent;

    float scale;

    float adjustScale;

    /// <summary>
    /// Unity serializes the public fields, so these values act as defaults for a newly added
    /// component and inspector values replace them. Private fields keep these values.
    /// </summary>
    public SystemWeapon3()
    {
        this.canInput = true;
        this.Selected = true;
        this.FireAnimation = "Fire";
        this.ReloadAnimation = "Reload";
        this.DamageWeapon = 5f;
        this.AmmoMode = Weapon3AmmoEnum.Clips;
        this.duration = 1f;
        this.red = 1f;
        this.green = 1f;
        this.blue = 1f;
        this.alpha = 0.1f;
        this.Ammo = 5;
        this.Bullets = 5;
        this.Rounds = 50;
        this.RoundsLimit = 50;
        this.FireRate = 0.1f;
        this.ReloadTime = 1f;
        this.ReloadAnimationSpeed = 3f;
        this.Range = 500f;
        this.FireForce = 100f;
        this.KickRollback = 0.5f;
        this.KickUpside = 2.5f;
        this.KickSideways = 1f;
        this.KickCamUpside = 5f;
        this.KickCamSideways = 5f;
        this.BaseAccuracy = 1f;
        this.AccuracyIncreaseOverTime = 0.1f;
        this.AccuracyDecreaseOverTime = 0.25f;
        this.MaximumAccuracy = 10f;
        this.TriggerTime = 5f;
        this.LastFrameShot = -10;
        this.changeFireRate = 0.5f;
        this.showCrosshair = true;
        this.transparent = 0.1f;
        this.scale = 0.025f;
    }

    public virtual void Start()
    {
        this.FireRateDefault = this.FireRate;
        // Both HUD materials start fully transparent. Update assigns their colour on every
        // selected frame.
        this.RoundsMaterial.color = new Color(1f, 1f, 1f, 0f);
        this.AmmoMaterial.color = new Color(1f, 1f, 1f, 0f);
    }

    public virtual void Update()
    {
        // After this clamp the 100% test below passes. Each selected frame therefore starts by
        // resetting the reserve texture, the low flags and a white colour at alpha 0.1, before the
        // lower thresholds override them.
        if (this.Rounds > this.RoundsLimit) this.Rounds = this.RoundsLimit;
        if (this.Selected)
        {
            if (this.Rounds <= this.RoundsLimit * 100 / 100)
            {
                this.RoundsMaterial.mainTexture = this.RoundsTexture[10];
                this.low_rounds = false;
                this.low_ammo = false;
                this.red = 1f;
                this.green = 1f;
                this.blue = 1f;
                this.alpha = 0.1f;
            }

            // The tests are cumulative, so the last threshold met wins, and integer division
            // rounds each threshold down. With RoundsLimit 50 and Rounds 23, the 50% test (25) is
            // the lowest one passed, so texture 5 is shown. RoundsTexture and AmmoTexture need at
            // least 11 entries.
            if (this.Rounds <= this.RoundsLimit * 90 / 100) this.RoundsMaterial.mainTexture = this.RoundsTexture[9];
            if (this.Rounds <= this.RoundsLimit * 80 / 100) this.RoundsMaterial.mainTexture = this.RoundsTexture[8];
            if (this.Rounds <= this.RoundsLimit * 70 / 100) this.RoundsMaterial.mainTexture = this.RoundsTexture[7];
            if (this.Rounds <= this.RoundsLimit * 60 / 100) this.RoundsMaterial.mainTexture = this.RoundsTexture[6];
            if (this.Rounds <= this.RoundsLimit * 50 / 100) this.RoundsMaterial.mainTexture = this.RoundsTexture[5];
            if (this.Rounds <= this.RoundsLimit * 40 / 100) this.RoundsMaterial.mainTexture = this.RoundsTexture[4];
            if (this.Rounds <= this.RoundsLimit * 30 / 100) this.RoundsMaterial.mainTexture = this.RoundsTexture[3];
            if (this.Rounds <= this.RoundsLimit * 20 / 100) this.RoundsMaterial.mainTexture = this.RoundsTexture[2];
            if (this.Rounds <= this.RoundsLimit * 10 / 100) this.RoundsMaterial.mainTexture = this.RoundsTexture[1];
            if (this.Rounds <= 0)
            {
                this.RoundsMaterial.mainTexture = this.RoundsTexture[0];
                this.low_rounds = true;
            }

            // With Bullets 5 the thresholds are 5, 4, 4, 3, 3, 2, 2, 1, 1, 0. Ammo 1 ends on
            // texture 2, and Ammo 0 ends on texture 0.
            if (this.Ammo <= this.Bullets * 100 / 100)
                this.AmmoMaterial.mainTexture = this.AmmoTexture[10];
            if (this.Ammo <= this.Bullets * 90 / 100) this.AmmoMaterial.mainTexture = this.AmmoTexture[9];
            if (this.Ammo <= this.Bullets * 80 / 100) this.AmmoMaterial.mainTexture = this.AmmoTexture[8];
            if (this.Ammo <= this.Bullets * 70 / 100) this.AmmoMaterial.mainTexture = this.AmmoTexture[7];
            if (this.Ammo <= this.Bullets * 60 / 100) this.AmmoMaterial.mainTexture = this.AmmoTexture[6];
            if (this.Ammo <= this.Bullets * 50 / 100) this.AmmoMaterial.mainTexture = this.AmmoTexture[5];
            if (this.Ammo <= this.Bullets * 40 / 100) this.AmmoMaterial.mainTexture = this.AmmoTexture[4];
            // Magazine warnings start only once the reserve is empty. At 30% or less the magazine
            // icon blinks yellow with a 0.5 s half-cycle. At 10% or less it turns red and blinks
            // every 0.1 s.
            if (this.Ammo <= this.Bullets * 30 / 100)
            {
                this.AmmoMaterial.mainTexture = this.AmmoTexture[3];
                if (this.low_rounds)
                {
                    this.low_ammo = true;
                    this.duration = 0.5f;
                    this.red = 1f;
                    this.green = 1f;
                    this.blue = 0f;
                }
            }

            if (this.Ammo <= this.Bullets * 20 / 100) this.AmmoMaterial.mainTexture = this.AmmoTexture[2];
            if (this.Ammo <= this.Bullets * 10 / 100)
            {
                this.AmmoMaterial.mainTexture = this.AmmoTexture[1];
                if (this.low_rounds)
                {
                    this.duration = 0.1f;
                    this.red = 1f;
                    this.green = 0f;
                    this.blue = 0f;
                }
            }

            if (this.Ammo <= 0) this.AmmoMaterial.mainTexture = this.AmmoTexture[0];
            // PingPong over duration, divided by duration, gives an alpha that sweeps from 0 to 1
            // and back, so a shorter duration blinks faster.
            if (this.low_ammo)
            {
                this.RoundsMaterial.color = new Color(1f, 1f, 1f, 0.1f);
                this.alpha = Mathf.PingPong(Time.time, this.duration) / this.duration;
                this.AmmoMaterial.color = new Color(this.red, this.green, this.blue, this.alpha);
            }
            else
            {
                this.RoundsMaterial.color = new Color(1f, 1f, 1f, 0.1f);
                this.AmmoMaterial.color = new Color(this.red, this.green, this.blue, this.alpha);
            }

            // Input is ignored while the game is paused by a timeScale of 0. Single mode fires
            // once per press, and choosing it clears automatic mode.
            if (!(Time.timeScale == 0f) && this.canInput && Input.GetButtonDown("Fire"))
            {
                if (this.SingleModeFire)
                {
                    this.AutomaticModeFire = false;
                    this.SingleFire();
                }

                if (this.Ammo > 0) this.IsFiring = true;
            }

            // Automatic mode calls SingleFire on every frame the button is held and relies on its
            // rate limit to space shots FireRate apart.
            if (!(Time.timeScale == 0f) && this.canInput && Input.GetButton("Fire") && this.AutomaticModeFire)
            {
                this.SingleModeFire = false;
                this.SingleFire();
                if (this.Ammo > 0) this.IsFiring = true;
            }

            if (!(Time.timeScale == 0f) && this.canInput && Input.GetButtonDown("Reload")) this.StartCoroutine(Reload());
            // The steps are per frame, so the rate depends on frame rate. At 60 fps a held trigger
            // climbs from 1 to the cap of 10 in 90 frames.
            if (this.IsFiring) this.TriggerTime += this.AccuracyIncreaseOverTime;
            else this.TriggerTime -= this.AccuracyDecreaseOverTime;
            if (!(this.TriggerTime < this.MaximumAccuracy)) this.TriggerTime = this.MaximumAccuracy;
            if (!(this.TriggerTime > this.BaseAccuracy)) this.TriggerTime = this.BaseAccuracy;
            // Clears IsFiring whenever the next shot is not yet due. With a positive FireRate this
            // includes the frame in which a shot was just taken.
            if (!(this.NextFireTime <= Time.time)) this.IsFiring = false;
        }
    }

    /// <summary>
    /// Pulling the trigger on an empty magazine (Ammo exactly zero) starts a reload through
    /// OutOfAmmo. While a reload is running, presses do nothing.
    /// </summary>
    public virtual void SingleFire()
    {
        if (this.Reloading || this.Ammo <= 0)
        {
            if (this.Ammo == 0) this.OutOfAmmo();
        }
        else
        {
            // If the last allowed time lies more than one FireRate in the past, it is moved up to
            // just before now. For example, with FireRate 0.1, the time at 5.0 and NextFireTime at
            // 4.5, the check compares 4.9 with 4.5 and sets NextFireTime to 5.0 minus the frame
            // time.
            if (!(Time.time - this.FireRate <= this.NextFireTime))
                this.NextFireTime = Time.time - Time.deltaTime;
            // With a positive FireRate the body runs at most once per call, because it moves
            // NextFireTime past the current time.
            while (this.NextFireTime < Time.time)
            {
                // StartCoroutine runs Fire up to its first yield immediately. Fire's own due check
                // therefore sees NextFireTime before the next line pushes it forward.
                this.StartCoroutine(Fire());
                this.NextFireTime = Time.time + this.FireRate;
            }
        }
    }


    public virtual IEnumerator Fire()
    {
        // If the shot is not yet due, nothing is fired. An empty magazine then plays the dry-fire
        // clip and triggers a reload.
        if (!(this.NextFireTime <= Time.time))
        {
            if (this.Ammo <= 0)
            {
                this.WeaponAudioSource.PlayOneShot(this.DryFireSound, 0.5f);
                this.OutOfAmmo();
            }

            yield break;
        }

        GameObject MuzzleFlashClone =
            (GameObject) Object.Instantiate(this.MuzzleFlash, this.MuzzleFlashSource.position,
                this.MuzzleFlashSource.rotation);
        GameObject MuzzleFlashTrailClone =
            (GameObject) Object.Instantiate(this.MuzzleFlashTrail, this.MuzzleFlashSource.position,
                this.MuzzleFlashSource.rotation);
        Rigidbody ShellClone = null;
        // Each axis gets a random offset of up to ±0.01 in muzzle space before the transform,
        // giving a small spread around forward.
        Vector3 Noise = new Vector3(Random.Range(-0.01f, 0.01f), Random.Range(-0.01f, 0.01f),
            Random.Range(-0.01f, 0.01f));
        Vector3 FireDirection = this.Muzzle.TransformDirection(Vector3.forward + Noise);
        Vector3 Position = this.Muzzle.position;
        // RaycastAll returns every collider on the ray within Range on the chosen layers, in no
        // guaranteed order. One shot can therefore hit, mark and damage several objects in a line.
        RaycastHit[] Hits = Physics.RaycastAll(Position, FireDirection, this.Range, this.Layer.value);
        for (int i = 0; i < Hits.Length; i++)
        {
            RaycastHit Hit = Hits[i];
            Vector3 Contact = Hit.point;
            Quaternion Rotation = Quaternion.FromToRotation(Vector3.up, Hit.normal);
            // The trail is re-aimed at each contact in turn, so it ends up pointing at whichever
            // hit the array lists last.
            MuzzleFlashTrailClone.transform.rotation =
                Quaternion.LookRotation(Contact - MuzzleFlashTrailClone.transform.position);
            if (Hit.rigidbody)
                Hit.rigidbody.AddForceAtPosition(this.FireForce * FireDirection, Hit.point);
            // These four tags share the untagged decal. The decal's up axis is turned to the
            // surface normal, and it is parented to the hit object so it moves with it.
            if (Hit.transform.tag == "Untagged" || Hit.transform.tag == "Metal" || Hit.transform.tag == "Plastic" ||
                Hit.transform.tag == "Dirt")
            {
                GameObject Default1 =
                    Object.Instantiate(this.UntaggedDecal, Contact, Rotation) as GameObject;
                // DontRequireReceiver lets the message pass without error when no component up the
                // hierarchy handles ApplyDamage.
                Hit.collider.SendMessageUpwards("ApplyDamage", this.DamageWeapon, SendMessageOptions.DontRequireReceiver);
                Default1.transform.parent = Hit.transform;
            }

            if (Hit.transform.tag == "Water")
            {
                GameObject Default1 =
                    Object.Instantiate(this.WaterDecal, Contact, Rotation) as GameObject;
                Hit.collider.SendMessageUpwards("ApplyDamage", this.DamageWeapon, SendMessageOptions.DontRequireReceiver);
                Default1.transform.parent = Hit.transform;
            }

            if (Hit.transform.tag == "Enemy")
            {
                GameObject Default1 =
                    Object.Instantiate(this.EnemyDecal, Contact, Rotation) as GameObject;
                Hit.collider.SendMessageUpwards("ApplyDamage", this.DamageWeapon, SendMessageOptions.DontRequireReceiver);
                Default1.transform.parent = Hit.transform;
                // Casts the same ray again and pushes the nearest hit's rigidbody a second time.
                // This overwrites Hit for the rest of this iteration.
                if (Physics.Raycast(Position, FireDirection, out Hit, this.Range, this.Layer.value) && Hit.rigidbody)
                    Hit.rigidbody.AddForceAtPosition(this.FireForce * FireDirection, Hit.point);
            }
        }

        // The integer Random.Range excludes its upper bound, so it can pick any valid FireSound
        // index. The array must not be empty.
        this.WeaponAudioSource.PlayOneShot(this.FireSound[Random.Range(0, this.FireSound.Length)], 1f);
        this.LastFrameShot = Time.frameCount;
        // Rewinding first lets back-to-back shots restart the fire clip from its beginning instead
        // of continuing it.
        this.WeaponObjectAnimation.animation.Rewind(this.FireAnimation);
        this.WeaponObjectAnimation.animation.Play(this.FireAnimation);
        this.KickBack();
        // The round is spent before the yield, so it counts at once even though the shell ejects
        // ShellDelay seconds later.
        this.Ammo--;
        yield return new WaitForSeconds(this.ShellDelay);
        ShellClone =
            (Rigidbody) Object.Instantiate(this.Shell, this.ShellSource.transform.position,
                this.ShellSource.transform.rotation);
        // The integer ranges exclude their maximum, so the upward factor is 4 or 5 and the
        // sideways factor is 2, along this object's local axes.
        ShellClone.velocity = this.transform.TransformDirection(Vector3.up * Random.Range(4, 6) +
                                                                Vector3.right * Random.Range(2, 3));
    }

    public virtual void OutOfAmmo()
    {
        this.StartCoroutine(Reload());
    }

    /// <summary>
    /// Clips mode spends one whole reserve unit and fills the magazine. Bullets mode moves only as
    /// many loose rounds as fit. Neither mode plays the animation or waits when the reserve is
    /// empty or the magazine is full.
    /// </summary>
    public virtual IEnumerator Reload()
    {
        // A second reload request made during the wait is dropped.
        if (this.Reloading) yield break;
        if (this.AmmoMode == Weapon3AmmoEnum.Clips)
        {
            this.Reloading = true;
            if (this.Rounds > 0 && this.Ammo != this.Bullets)
            {
                this.WeaponObjectAnimation.animation[this.ReloadAnimation].speed = this.ReloadAnimationSpeed;
                this.WeaponObjectAnimation.animation.Play(this.ReloadAnimation, PlayMode.StopAll);
                this.WeaponObjectAnimation.animation.CrossFade(this.ReloadAnimation);
                this.WeaponAudioSource.PlayOneShot(this.ReloadSound, 0.5f);
                yield return new WaitForSeconds(this.ReloadTime);
                // Leftover Ammo is not returned to the reserve: one unit leaves the reserve and
                // Ammo becomes Bullets.
                this.Rounds--;
                this.Ammo = this.Bullets;
            }

            this.Reloading = false;
            // Clears IsFiring even when no reload took place.
            this.IsFiring = false;
        }

        if (this.AmmoMode == Weapon3AmmoEnum.Bullets && this.Rounds > 0 && this.Ammo != this.Bullets)
        {
            if (this.Rounds > this.Bullets)
            {
                this.Reloading = true;
                this.WeaponObjectAnimation.animation[this.ReloadAnimation].speed = this.ReloadAnimationSpeed;
                this.WeaponObjectAnimation.animation.Play(this.ReloadAnimation, PlayMode.StopAll);
                this.WeaponObjectAnimation.animation.CrossFade(this.ReloadAnimation);
                this.WeaponAudioSource.PlayOneShot(this.ReloadSound, 0.5f);
                yield return new WaitForSeconds(this.ReloadTime);
                // For example, Bullets 5, Ammo 2 and Rounds 20 leave Rounds at 17 and Ammo at 5.
                this.Rounds -= this.Bullets - this.Ammo;
                this.Ammo = this.Bullets;
                this.Reloading = false;
                yield break;
            }

            this.Reloading = true;
            this.WeaponObjectAnimation.animation[this.ReloadAnimation].speed = this.ReloadAnimationSpeed;
            this.WeaponObjectAnimation.animation.Play(this.ReloadAnimation, PlayMode.StopAll);
            this.WeaponObjectAnimation.animation.CrossFade(this.ReloadAnimation);
            this.WeaponAudioSource.PlayOneShot(this.ReloadSound, 0.5f);
            yield return new WaitForSeconds(this.ReloadTime);
            // Reached when the reserve holds Bullets or fewer rounds, and Mathf.Clamp(value, min,
            // max) gives the new magazine count. For example, Bullets 5, Ammo 1 and Rounds 3 give
            // Clamp(5, 3, 4) = 4, so Rounds drops by 3 to 0 and Ammo becomes 4.
            int Bullet = Mathf.Clamp(this.Bullets, this.Rounds, this.Ammo + this.Rounds);
            this.Rounds -= Bullet - this.Ammo;
            this.Ammo = Bullet;
            this.Reloading = false;
            yield break;
        }
    }

    public virtual void KickBack()
    {
        // Each shot pushes KickRoot back by KickRollback along local z. It pitches both roots by
        // subtracting from their x angle and adds a random yaw within ±KickSideways or
        // ±KickCamSideways. Each call adds to the current pose.
        this.KickRoot.localPosition = new Vector3(this.KickRoot.localPosition.x, this.KickRoot.localPosition.y,
            this.KickRoot.localPosition.z - this.KickRollback);
        this.KickRoot.localRotation =
            Quaternion.Euler(this.KickRoot.localRotation.eulerAngles - new Vector3(this.KickUpside,
                Random.Range(-this.KickSideways, this.KickSideways), 0f));
        this.KickCamRoot.localRotation =
            Quaternion.Euler(this.KickCamRoot.localRotation.eulerAngles - new Vector3(this.KickCamUpside,
                Random.Range(-this.KickCamSideways, this.KickCamSideways), 0f));
    }

    public virtual void OnGUI()
    {
        if (!(Time.timeScale == 0f) && this.canInput && this.Selected && this.showCrosshair)
        {
            GUI.depth = 1;
            // Keeps the current GUI tint and replaces only its alpha with transparent, which is
            // 0.1 by default.
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, this.transparent);
            // Screen.width / 100 is integer division done before rounding. At 1920 pixels wide it
            // gives 19, so a 512-pixel crosshair at scale 0.025 is drawn 243.2 pixels across,
            // centred on the screen.
            this.adjustScale = Mathf.RoundToInt(Screen.width / 100);
            GUI.DrawTexture(new Rect(
                (Screen.width - this.crosshair.width * this.scale * this.adjustScale) / 2,
                (Screen.height - this.crosshair.height * this.scale * this.adjustScale) / 2,
                this.crosshair.width * this.scale * this.adjustScale,
                this.crosshair.height * this.scale * this.adjustScale), this.crosshair);
        }
    }
}
