/*
 * Runs a raycast gun each frame. Update clamps the reserve, sets the HUD textures and tint from
 * the clip and reserve counts, reads the Fire and Reload buttons and adjusts the spread factor.
 * SingleFire paces shots against NextFireTime and starts one Fire coroutine per shot. Each Fire
 * casts a ray, pushes, marks and damages what it hits, plays effects, calls KickBack and spends
 * one round of Ammo. Reload refills Ammo from Rounds, and while its Reloading flag is set
 * SingleFire refuses to shoot; OnGUI draws a centred crosshair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class SystemWeapon5 : MonoBehaviour
{
	public bool canInput = true;
	public bool Selected = true;
	public bool SingleModeFire;
	public bool AutomaticModeFire;
	public Transform Muzzle;
	public AudioSource WeaponAudioSource;
	public AudioClip[] FireSound;
	public AudioClip ReloadSound;
	public AudioClip DryFireSound;
	public GameObject WeaponObjectAnimation;
	public string FireAnimation = "Fire";
	public string ReloadAnimation = "Reload";
	public float DamageWeapon = 5.0f;
	public LayerMask Layer;
	/// <summary>
	/// Decides what Rounds counts: in Clips mode each reload spends one from Rounds, in Bullets
	/// mode it spends the rounds actually loaded into the clip.
	/// </summary>
	public Weapon5AmmoEnum AmmoMode = Weapon5AmmoEnum.Clips;
	/// <summary>
	/// Update reads indexes 0 to 10, so this array needs at least 11 textures; RoundsTexture below
	/// has the same requirement.
	/// </summary>
	public Texture[] AmmoTexture;
	public Material AmmoMaterial;
	/// <summary>
	/// Both flags are cleared and set again on every Update while the weapon is Selected.
	/// </summary>
	private bool low_rounds;
	private bool low_ammo;
	private Color color;
	private float duration = 1f;
	private float red = 1f;
	private float green = 1f;
	private float blue = 1f;
	private float alpha = 0.1f;
	public Texture[] RoundsTexture;
	public Material RoundsMaterial;
	/// <summary>
	/// Ammo is the number of rounds in the clip and Rounds is the reserve.
	/// </summary>
	public int Ammo = 25;
	/// <summary>
	/// Clip capacity: the target of every refill and the 100% mark for the clip HUD.
	/// </summary>
	private int Bullets = 25;
	public int Rounds = 250;
	public int RoundsLimit = 250;
	public float FireRate = 0.1f;
	private float FireRateDefault;
	public float ReloadTime = 1.0f;
	public float ReloadAnimationSpeed = 3.0f;
	public float Range = 500.0f;
	public float FireForce = 100.0f;
	//////////////////////////////////////Кикбэк
	public Transform KickRoot;
	public Transform KickCamRoot;
	private float KickRollback = 0.05f;
	private float KickUpside = 2.5f;
	private float KickSideways = 1.0f;
	private float KickCamUpside = 0.5f;
	private float KickCamSideways = 0.5f;
	public GameObject UntaggedDecal;
	public GameObject WaterDecal;
	public GameObject EnemyDecal;
	private float BaseAccuracy = 1.0f;
	private float AccuracyIncreaseOverTime = 0.1f;
	private float AccuracyDecreaseOverTime = 0.25f;
	private float MaximumAccuracy = 10.0f;
	/// <summary>
	/// Spread multiplier used by Fire, kept between BaseAccuracy and MaximumAccuracy by Update.
	/// </summary>
	private float TriggerTime = 5.0f;
	public bool Reloading;
	private int LastFrameShot = -10;
	/// <summary>
	/// Game time at which the next shot is due; SingleFire advances it by FireRate per shot.
	/// </summary>
	private float NextFireTime;
	private bool IsFiring;
	public Transform MuzzleFlashSource;
	public GameObject MuzzleFlash;
	public GameObject MuzzleFlashTrail;
	public Rigidbody Shell;
	public Transform ShellSource;
	public float ShellDelay;
	private float changeFireRate = 0.5f;
	private float nextChangeFireTime;
	public bool showCrosshair = true;
	public Texture2D crosshair;
	private float transparent = 0.1f;
	private float scale = 0.025f;
	private float adjustScale;

	public virtual void Start()
	{
		FireRateDefault = FireRate;
		// Both HUD materials start fully transparent; Update gives them a colour on every frame
		// while Selected.
		RoundsMaterial.color = new Color(1, 1, 1, 0);
		AmmoMaterial.color = new Color(1, 1, 1, 0);
	}

	public virtual void Update()
	{
		if (Rounds > RoundsLimit)
		{
			Rounds = RoundsLimit;
		}
		if (Selected)
		{
			// Every threshold that matches overwrites the texture, so the lowest matching step
			// wins. Integer division truncates: with RoundsLimit 250, 90% is 225, and with a clip
			// of 25, 30% is 7 and 10% is 2.
			if (Rounds <= (RoundsLimit * 100 / 100))
			{
				// After the clamp above this check always passes, so the warning flags and white
				// tint are reset here every frame and only set again further down.
				RoundsMaterial.mainTexture = RoundsTexture[10];
				low_rounds = false;
				low_ammo = false;
				red = 1f;
				green = 1f;
				blue = 1f;
				alpha = 0.1f;
			}
			if (Rounds <= (RoundsLimit * 90 / 100))
			{
				RoundsMaterial.mainTexture = RoundsTexture[9];
			}
			if (Rounds <= (RoundsLimit * 80 / 100))
			{
				RoundsMaterial.mainTexture = RoundsTexture[8];
			}
			if (Rounds <= (RoundsLimit * 70 / 100))
			{
				RoundsMaterial.mainTexture = RoundsTexture[7];
			}
			if (Rounds <= (RoundsLimit * 60 / 100))
			{
				RoundsMaterial.mainTexture = RoundsTexture[6];
			}
			if (Rounds <= (RoundsLimit * 50 / 100))
			{
				RoundsMaterial.mainTexture = RoundsTexture[5];
			}
			if (Rounds <= (RoundsLimit * 40 / 100))
			{
				RoundsMaterial.mainTexture = RoundsTexture[4];
			}
			if (Rounds <= (RoundsLimit * 30 / 100))
			{
				RoundsMaterial.mainTexture = RoundsTexture[3];
			}
			if (Rounds <= (RoundsLimit * 20 / 100))
			{
				RoundsMaterial.mainTexture = RoundsTexture[2];
			}
			if (Rounds <= (RoundsLimit * 10 / 100))
			{
				RoundsMaterial.mainTexture = RoundsTexture[1];
			}
			if (Rounds <= 0)
			{
				RoundsMaterial.mainTexture = RoundsTexture[0];
				low_rounds = true;
			}
			if (Ammo <= (Bullets * 100 / 100))
			{
				AmmoMaterial.mainTexture = AmmoTexture[10];
			}
			if (Ammo <= (Bullets * 90 / 100))
			{
				AmmoMaterial.mainTexture = AmmoTexture[9];
			}
			if (Ammo <= (Bullets * 80 / 100))
			{
				AmmoMaterial.mainTexture = AmmoTexture[8];
			}
			if (Ammo <= (Bullets * 70 / 100))
			{
				AmmoMaterial.mainTexture = AmmoTexture[7];
			}
			if (Ammo <= (Bullets * 60 / 100))
			{
				AmmoMaterial.mainTexture = AmmoTexture[6];
			}
			if (Ammo <= (Bullets * 50 / 100))
			{
				AmmoMaterial.mainTexture = AmmoTexture[5];
			}
			if (Ammo <= (Bullets * 40 / 100))
			{
				AmmoMaterial.mainTexture = AmmoTexture[4];
			}
			if (Ammo <= (Bullets * 30 / 100))
			{
				AmmoMaterial.mainTexture = AmmoTexture[3];
				// With the reserve empty and the clip at or below 30%, the clip icon blinks yellow
				// with a 0.5 s half-period.
				if (low_rounds)
				{
					low_ammo = true;
					duration = 0.5f;
					red = 1f;
					green = 1f;
					blue = 0f;
				}
			}
			if (Ammo <= (Bullets * 20 / 100))
			{
				AmmoMaterial.mainTexture = AmmoTexture[2];
			}
			if (Ammo <= (Bullets * 10 / 100))
			{
				AmmoMaterial.mainTexture = AmmoTexture[1];
				// At or below 10% the blink turns red and speeds up to a 0.1 s half-period.
				if (low_rounds)
				{
					duration = 0.1f;
					red = 1f;
					green = 0f;
					blue = 0f;
				}
			}
			if (Ammo <= 0)
			{
				AmmoMaterial.mainTexture = AmmoTexture[0];
			}
			if (low_ammo)
			{
				RoundsMaterial.color = new Color(1, 1, 1, 0.1f);
				// PingPong climbs from 0 to duration and back, so alpha runs 0 to 1 to 0; with
				// duration 0.5 a full cycle takes one second.
				alpha = Mathf.PingPong(Time.time, duration) / duration;
				AmmoMaterial.color = new Color(red, green, blue, alpha);
			}
			else
			{
				RoundsMaterial.color = new Color(1, 1, 1, 0.1f);
				AmmoMaterial.color = new Color(red, green, blue, alpha);
			}

			if (Time.timeScale != 0 && canInput)
			{
				// A single press fires one burst in single mode and switches automatic mode off.
				if (Input.GetButtonDown("Fire"))
				{
					if (SingleModeFire)
					{
						AutomaticModeFire = false;
						SingleFire();
					}
					// Any press with rounds in the clip marks the weapon as firing, in either
					// mode, so the spread grows.
					if (Ammo > 0)
					{
						IsFiring = true;
					}
				}
			}
			if (Time.timeScale != 0 && canInput)
			{
				// Holding the button keeps calling SingleFire in automatic mode, and SingleFire
				// paces the shots itself.
				if (Input.GetButton("Fire"))
				{
					if (AutomaticModeFire)
					{
						SingleModeFire = false;
						SingleFire();
						if (Ammo > 0)
						{
							IsFiring = true;
						}
					}
				}
			}
			if (Time.timeScale != 0 && canInput)
			{
				if (Input.GetButtonDown("Reload"))
				{
					StartCoroutine(Reload());
				}
			}
			if (IsFiring)
			{
				// The change is applied per frame, not per second: from the base of 1, nine firing
				// frames raise it to the cap of 10.
				TriggerTime += AccuracyIncreaseOverTime;
			}
			else
			{
				TriggerTime -= AccuracyDecreaseOverTime;
			}
			if (!(TriggerTime < MaximumAccuracy))
			{
				TriggerTime = MaximumAccuracy;
			}
			if (!(TriggerTime > BaseAccuracy))
			{
				TriggerTime = BaseAccuracy;
			}
			// This runs after the spread change, so a frame that fired counts once before IsFiring
			// is cleared for the next frame.
			if (!(NextFireTime <= Time.time))
			{
				IsFiring = false;
			}
		}
	}

	public virtual void SingleFire()
	{
		if (Reloading || Ammo <= 0)
		{
			// Only an exactly empty clip triggers the automatic reload.
			if (Ammo == 0)
				OutOfAmmo();
			return;
		}
		// Keeps idle time from building up a backlog of shots. With FireRate 0.1 and a 0.25 s
		// frame, NextFireTime becomes now minus 0.25, and the loop fires at -0.25, -0.15 and
		// -0.05, leaving NextFireTime 0.05 ahead.
		if (NextFireTime <= Time.time - FireRate)
			NextFireTime = Time.time - Time.deltaTime;
		// This can start several shots in one frame when FireRate is shorter than the frame time,
		// as long as the clip holds rounds.
		while (NextFireTime < Time.time && Ammo > 0)
		{
			// StartCoroutine runs Fire at once up to its first yield, so Ammo is decremented
			// before the loop checks Ammo > 0 again.
			StartCoroutine(Fire());
			NextFireTime += FireRate;
		}
	}

	public virtual IEnumerator Fire()
	{
		if (NextFireTime <= Time.time)
		{
			GameObject MuzzleFlashClone = (GameObject)Instantiate(MuzzleFlash, MuzzleFlashSource.position, MuzzleFlashSource.rotation);
			GameObject MuzzleFlashTrailClone = (GameObject)Instantiate(MuzzleFlashTrail, MuzzleFlashSource.position, MuzzleFlashSource.rotation);
			Rigidbody ShellClone = null;
			// Each axis gets up to ±0.01 × TriggerTime of offset, so at the cap of 10 a shot can
			// stray by ±0.1 on every axis.
			Vector3 Noise = new Vector3(Random.Range(-0.01f, 0.01f) * TriggerTime, Random.Range(-0.01f, 0.01f) * TriggerTime, Random.Range(-0.01f, 0.01f) * TriggerTime);
			Vector3 FireDirection = Muzzle.TransformDirection(Vector3.forward + Noise);
			RaycastHit Hit = new RaycastHit();
			Vector3 Position = Muzzle.position;
			if (Physics.Raycast(Position, FireDirection, out Hit, Range, Layer))
			{
				Vector3 Contact = Hit.point;
				Quaternion Rotation = Quaternion.FromToRotation(Vector3.up, Hit.normal);
				// The trail is turned to point from the muzzle at the impact point.
				MuzzleFlashTrailClone.transform.rotation = Quaternion.LookRotation(Contact - MuzzleFlashTrailClone.transform.position);
				if (Hit.rigidbody)
					Hit.rigidbody.AddForceAtPosition(FireForce * FireDirection, Hit.point);
				// Objects with other tags still receive the push above but get no decal and no
				// ApplyDamage message.
				if (Hit.transform.tag == "Untagged" || Hit.transform.tag == "Metal" || Hit.transform.tag == "Plastic" || Hit.transform.tag == "Dirt")
				{
					GameObject Default1 = Instantiate(UntaggedDecal, Contact, Rotation) as GameObject;
					Hit.collider.SendMessageUpwards("ApplyDamage", DamageWeapon, SendMessageOptions.DontRequireReceiver);
					// Parenting the decal to the hit object makes it follow that object when it
					// moves.
					Default1.transform.parent = Hit.transform;
				}
				if (Hit.transform.tag == "Water")
				{
					GameObject Default1w = Instantiate(WaterDecal, Contact, Rotation) as GameObject;
					Hit.collider.SendMessageUpwards("ApplyDamage", DamageWeapon, SendMessageOptions.DontRequireReceiver);
					Default1w.transform.parent = Hit.transform;
				}
				if (Hit.transform.tag == "Enemy")
				{
					GameObject Default2 = Instantiate(EnemyDecal, Contact, Rotation) as GameObject;
					Hit.collider.SendMessageUpwards("ApplyDamage", DamageWeapon, SendMessageOptions.DontRequireReceiver);
					Default2.transform.parent = Hit.transform;
					if (Physics.Raycast(Position, FireDirection, out Hit, Range, Layer))
					{
						if (Hit.rigidbody)
							Hit.rigidbody.AddForceAtPosition(FireForce * FireDirection, Hit.point);
					}
				}
			}
			WeaponAudioSource.PlayOneShot(FireSound[Random.Range(0, FireSound.Length)], 1);
			LastFrameShot = Time.frameCount;
			WeaponObjectAnimation.animation.Rewind(FireAnimation);
			WeaponObjectAnimation.animation.Play(FireAnimation);
			KickBack();
			Ammo--;
			// The shell is ejected ShellDelay seconds after the shot; the round is already spent
			// by this point.
			yield return new WaitForSeconds(ShellDelay);
			ShellClone = (Rigidbody)Instantiate(Shell, ShellSource.transform.position, ShellSource.transform.rotation);
			// Integer Random.Range excludes its upper bound, so the upward speed is 4 or 5 and the
			// sideways speed is always 2, in the weapon's local axes.
			ShellClone.velocity = transform.TransformDirection(Vector3.up * Random.Range(4, 6) + Vector3.right * Random.Range(2, 3));
		}
		else
		{
			// The dry-fire sound plays only when the time check fails and the clip is empty.
			if (Ammo <= 0)
			{
				WeaponAudioSource.PlayOneShot(DryFireSound, 0.5f);
				OutOfAmmo();
			}
		}
	}

	public virtual void OutOfAmmo()
	{
		StartCoroutine(Reload());
	}

	public virtual IEnumerator Reload()
	{
		// Stops a second Reload from overlapping one that is still waiting.
		if (Reloading)
			yield break;
		if (AmmoMode == Weapon5AmmoEnum.Clips)
		{
			Reloading = true;
			if (Rounds > 0 && Ammo != Bullets)
			{
				WeaponObjectAnimation.animation[ReloadAnimation].speed = ReloadAnimationSpeed;
				WeaponObjectAnimation.animation.Play(ReloadAnimation, PlayMode.StopAll);
				WeaponObjectAnimation.animation.CrossFade(ReloadAnimation);
				WeaponAudioSource.PlayOneShot(ReloadSound, 0.5f);
				yield return new WaitForSeconds(ReloadTime);
				// In Clips mode Rounds counts whole clips. Any rounds left in the old clip are
				// dropped, and the clip is filled to capacity.
				Rounds -= 1;
				Ammo = Bullets;
			}
			Reloading = false;
			IsFiring = false;
		}
		if (AmmoMode == Weapon5AmmoEnum.Bullets)
		{
			if (Rounds > 0 && Ammo != Bullets)
			{
				// With more than one clip's worth in reserve, only the missing rounds are taken.
				// For example, clip 25, Ammo 5, Rounds 100 gives Rounds 80 and Ammo 25.
				if (Rounds > Bullets)
				{
					Reloading = true;
					WeaponObjectAnimation.animation[ReloadAnimation].speed = ReloadAnimationSpeed;
					WeaponObjectAnimation.animation.Play(ReloadAnimation, PlayMode.StopAll);
					WeaponObjectAnimation.animation.CrossFade(ReloadAnimation);
					WeaponAudioSource.PlayOneShot(ReloadSound, 0.5f);
					yield return new WaitForSeconds(ReloadTime);
					Rounds -= Bullets - Ammo;
					Ammo = Bullets;
					Reloading = false;
					yield break;
				}
				Reloading = true;
				WeaponObjectAnimation.animation[ReloadAnimation].speed = ReloadAnimationSpeed;
				WeaponObjectAnimation.animation.Play(ReloadAnimation, PlayMode.StopAll);
				WeaponObjectAnimation.animation.CrossFade(ReloadAnimation);
				WeaponAudioSource.PlayOneShot(ReloadSound, 0.5f);
				yield return new WaitForSeconds(ReloadTime);
				// The reserve is at most one clip here. With Ammo 5 and Rounds 10, Clamp(25, 10,
				// 15) gives 15 and empties the reserve. With Ammo 20 and Rounds 10, it gives 25
				// and leaves Rounds at 5.
				int Bullet = Mathf.Clamp(Bullets, Rounds, Ammo + Rounds);
				Rounds -= Bullet - Ammo;
				Ammo = Bullet;
				Reloading = false;
				yield break;
			}
		}
	}

	public virtual void KickBack()
	{
		// Each shot pulls the weapon back by 0.05 and pitches it up 2.5° with a random yaw of up
		// to ±1°. The camera pitches 0.5° with up to ±0.5° yaw; this method only adds these
		// offsets to the current pose.
		KickRoot.localPosition = new Vector3(KickRoot.localPosition.x, KickRoot.localPosition.y, KickRoot.localPosition.z - KickRollback);
		KickRoot.localRotation = Quaternion.Euler(KickRoot.localRotation.eulerAngles - new Vector3(KickUpside, Random.Range(-KickSideways, KickSideways), 0));
		KickCamRoot.localRotation = Quaternion.Euler(KickCamRoot.localRotation.eulerAngles - new Vector3(KickCamUpside, Random.Range(-KickCamSideways, KickCamSideways), 0));
	}

	public virtual void OnGUI()
	{
		if (Time.timeScale != 0 && canInput)
		{
			if (Selected && showCrosshair)
			{
				GUI.depth = 1;
				color = GUI.color;
				color.a = transparent;
				GUI.color = color;
				// Screen.width / 100 is integer division. On a 1920-wide screen the factor is 19,
				// so a 64-pixel texture is drawn about 30 pixels wide (64 × 0.025 × 19).
				adjustScale = Mathf.RoundToInt(Screen.width / 100);
				GUI.DrawTexture(new Rect((Screen.width - crosshair.width * scale * adjustScale) / 2, (Screen.height - crosshair.height * scale * adjustScale) / 2, crosshair.width * scale * adjustScale, crosshair.height * scale * adjustScale), crosshair);
			}
		}
	}
}
