/*
 * A Unity component that runs a first-person gun. Each frame, Update clamps the reserve, picks HUD
 * textures for the reserve and magazine in tenth steps, blinks the magazine material when both run
 * low, reads the Fire and Reload buttons, and widens or narrows the spread. SingleFire gates shots
 * on Reloading, Ammo and NextFireTime, then starts Fire. Fire raycasts from Muzzle, spawns effects
 * and decals, sends ApplyDamage, kicks the hands and camera, and spends a round. Reload refills
 * Ammo from Rounds, guarded by the shared Reloading flag. OnGUI draws a centered crosshair.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SystemWeapon4 : MonoBehaviour {
// Weapon Settings
//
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
//
// Ammo System
//
	public Weapon4AmmoEnum AmmoMode = Weapon4AmmoEnum.Clips;
	public Texture[] AmmoTexture;
	public Material AmmoMaterial;
	private bool low_rounds;
	private bool low_ammo;
	private Color color;
	private float duration = 1.0f;
	private float red = 1.0f;
	private float green = 1.0f;
	private float blue = 1.0f;
	private float alpha = 0.1f;
	public Texture[] RoundsTexture;
	public Material RoundsMaterial;
	public int Ammo = 25;
	/// <summary>
	/// Full magazine capacity; every refill and every HUD percentage in Update is measured against
	/// this value.
	/// </summary>
	private int Bullets = 25;
	/// <summary>
	/// In Clips mode this counts spare clips; in Bullets mode it counts loose spare bullets.
	/// </summary>
	public int Rounds = 250;
	public int RoundsLimit = 250;
//
// Fire Rate, Reloading & Range
//
	public float FireRate = 0.1f;
	private float FireRateDefault;
	public float ReloadTime = 1.0f;
	public float ReloadAnimationSpeed = 3.0f;
	public float Range = 500.0f;
	public float FireForce = 100.0f;
//
// Kickback Options
//
	// Kickback on the hands
	public Transform KickRoot;
	private float KickRollback = 0.05f;
	private float KickUpside = 2.5f;
	private float KickSideways = 1.0f;
	// Kickback on the camera
	public Transform KickCamRoot;
	private float KickCamUpside = 0.5f;
	private float KickCamSideways = 0.5f;	
//
// Weapon Effects
//
	// Weapon Untagged Hit Effect
	public GameObject UntaggedDecal;
	// Weapon Water Hit Effect
	public GameObject WaterDecal;
	// Weapon Enemy Hit Effect
	public GameObject EnemyDecal;	
//
//	Weapon Accuracy 
//
	private float BaseAccuracy = 1.0f;
	private float AccuracyIncreaseOverTime = 0.1f;
	private float AccuracyDecreaseOverTime = 0.25f;
	private float MaximumAccuracy = 10.0f;
	/// <summary>
	/// Spread multiplier, kept between BaseAccuracy and MaximumAccuracy by Update; a larger value
	/// gives a wider spread in Fire.
	/// </summary>
	private float TriggerTime = 5.0f;
//
// Script Use (Do not change any values here) 
//
	public bool Reloading;
	private int LastFrameShot = -10;
	private float NextFireTime;
	private bool IsFiring;
//
// Weapon Muzzle- Effects
//
	// Spawn point of the muzzle flash and its trail
	public Transform MuzzleFlashSource;
	// Muzzle flash prefab
	public GameObject MuzzleFlash;
	// Muzzle flash trail prefab
	public GameObject MuzzleFlashTrail;
//
// Weapon Shell- Effects
//
	public Rigidbody Shell;
	public Transform ShellSource;
	public float ShellDelay;
//
// Weapon Change Modes
//
	private float changeFireRate = 0.5f;
	private float nextChangeFireTime;
//
// Weapon Crosshair
//
	public bool showCrosshair = true; // Need to be enabled?
	public Texture2D crosshair; // Crosshair texture
	private float transparent = 0.1f; // Crosshair transparency scale
	private float scale = 0.025f; // Crosshair origin scale
	private float adjustScale;

	public virtual void Start () {
	FireRateDefault = FireRate;
	// Both HUD materials start fully transparent until the first selected Update assigns their
	// colors.
	RoundsMaterial.color = new Color (1, 1, 1, 0);
	AmmoMaterial.color = new Color (1, 1, 1, 0);
	}

	public virtual void Update () {
	// After this clamp the 100% check below always passes, so the low flags and colors are reset
	// at the start of each selected frame.
	if (Rounds>RoundsLimit) {
		Rounds = RoundsLimit;
		}
	if (Selected) {
		// Integer math, and each later check overwrites the earlier one, so the lowest matching
		// tenth wins. With RoundsLimit 250 and Rounds 200, the 100, 90 and 80 checks match (250,
		// 225, 200), giving texture 8; both texture arrays need eleven entries.
		if (Rounds <= (RoundsLimit*100/100)) { 
			RoundsMaterial.mainTexture = RoundsTexture[10];
			low_rounds=false;
			low_ammo=false;
			red=1.0f;
			green=1.0f;
			blue=1.0f;
			alpha=0.1f;
		}
		if (Rounds <= (RoundsLimit*90/100)) { 
			RoundsMaterial.mainTexture = RoundsTexture[9];
		}
		if (Rounds <= (RoundsLimit*80/100)) { 
			RoundsMaterial.mainTexture = RoundsTexture[8];
		}
		if (Rounds <= (RoundsLimit*70/100)) { 
			RoundsMaterial.mainTexture = RoundsTexture[7];
		}
		if (Rounds <= (RoundsLimit*60/100)) { 
			RoundsMaterial.mainTexture = RoundsTexture[6];
		}
		if (Rounds <= (RoundsLimit*50/100)) { 
			RoundsMaterial.mainTexture = RoundsTexture[5];
		}
		if (Rounds <= (RoundsLimit*40/100)) { 
			RoundsMaterial.mainTexture = RoundsTexture[4];
		}
		if (Rounds <= (RoundsLimit*30/100)) { 
			RoundsMaterial.mainTexture = RoundsTexture[3];
		}
		if (Rounds <= (RoundsLimit*20/100)) { 
			RoundsMaterial.mainTexture = RoundsTexture[2];
		}
		if (Rounds <= (RoundsLimit*10/100)) { 
			RoundsMaterial.mainTexture = RoundsTexture[1];
		}
		if (Rounds <= 0) { 
			RoundsMaterial.mainTexture = RoundsTexture[0];
			low_rounds=true;
		}
		if (Ammo <= (Bullets*100/100)) { 
			AmmoMaterial.mainTexture = AmmoTexture[10];
		}	
		if (Ammo <= (Bullets*90/100)) { 
			AmmoMaterial.mainTexture = AmmoTexture[9];
		}
		if (Ammo <= (Bullets*80/100)) { 
			AmmoMaterial.mainTexture = AmmoTexture[8];
		}
		if (Ammo <= (Bullets*70/100)) { 
			AmmoMaterial.mainTexture = AmmoTexture[7];
		}
		if (Ammo <= (Bullets*60/100)) { 
			AmmoMaterial.mainTexture = AmmoTexture[6];
		}
		if (Ammo <= (Bullets*50/100)) { 
			AmmoMaterial.mainTexture = AmmoTexture[5];
		}
		if (Ammo <= (Bullets*40/100)) { 
			AmmoMaterial.mainTexture = AmmoTexture[4];
		}
		// Blinking only starts when the reserve is empty. At 30% of the magazine or less it blinks
		// yellow with a 0.5 s period; at 10% or less it blinks red with a 0.1 s period.
		if (Ammo <= (Bullets*30/100)) { 
			AmmoMaterial.mainTexture = AmmoTexture[3];
			if (low_rounds) {
				low_ammo=true;
				duration = 0.5f;
				red=1.0f;
				green=1.0f;
				blue=0.0f;
			}
		}
		if (Ammo <= (Bullets*20/100)) { 
			AmmoMaterial.mainTexture = AmmoTexture[2];
		}
		if (Ammo <= (Bullets*10/100)) { 
			AmmoMaterial.mainTexture = AmmoTexture[1];
			if (low_rounds) {
				duration = 0.1f;
				red=1.0f;
				green=0.0f;
				blue=0.0f;
			}
		}
		if (Ammo <= 0) { 
			AmmoMaterial.mainTexture = AmmoTexture[0];
		}	
		if (low_ammo) {
			RoundsMaterial.color = new Color (1, 1, 1, 0.1f);
			// PingPong ramps alpha from 0 to 1 and back. With duration 0.5 and Time.time 0.7,
			// PingPong gives 0.3, so alpha is 0.6.
			alpha = Mathf.PingPong (Time.time, duration) / duration;
			AmmoMaterial.color = new Color (red, green, blue, alpha);
		}	
		else {
			RoundsMaterial.color = new Color (1, 1, 1, 0.1f);	
			AmmoMaterial.color = new Color (red, green, blue, alpha);
		}			
		// Input is ignored while the game is paused by a zero timeScale.
		if (Time.timeScale != 0) {
		if (canInput) {		
		// A press fires once in single mode, and clearing AutomaticModeFire keeps the two modes
		// exclusive.
		if (Input.GetButtonDown ("Fire")) {		
			if (SingleModeFire == true) {
					AutomaticModeFire = false;
					SingleFire ();		
			}
			if (Ammo > 0) {
					IsFiring = true;
			}
		}
		// A held button calls SingleFire every frame, but the NextFireTime gate limits shots to
		// one per FireRate.
		if (Input.GetButton ("Fire")) {		
			if (AutomaticModeFire == true) {
					SingleModeFire = false;
					SingleFire ();
					if (Ammo > 0) {
							IsFiring = true;
					}
			}
		}
		}
		}
		if (Time.timeScale != 0) {
		if (canInput) {		
		if (Input.GetButtonDown ("Reload")) {
			StartCoroutine (Reload ());
			}
		}	
		}
		// The change is per frame, not per second: +0.1 while firing and −0.25 otherwise.
		if (IsFiring) {
			TriggerTime += AccuracyIncreaseOverTime;
		} else {
			TriggerTime -= AccuracyDecreaseOverTime;
		}
		
		if (TriggerTime >= MaximumAccuracy) {
			TriggerTime = MaximumAccuracy;
		}
		
		if (TriggerTime <= BaseAccuracy) {
			TriggerTime = BaseAccuracy;
		}
		
		// IsFiring is cleared while the cooldown is pending, so spread grows only on frames where
		// IsFiring was still set when this check ran.
		if (NextFireTime > Time.time) {
			IsFiring = false;	
		}
		}
	} 

	public virtual void SingleFire () {
		if (!(Reloading||Ammo<=0)) {
			// If the last shot was more than FireRate ago, the schedule is pulled to one frame
			// back. For example, at Time.time 10 with NextFireTime 2, it becomes 10 − deltaTime,
			// so the loop fires once and then sets NextFireTime to 10.1.
			if (NextFireTime<Time.time-FireRate) NextFireTime=(Time.time-Time.deltaTime);
			while (NextFireTime<Time.time) {
		StartCoroutine (Fire ());
		NextFireTime = (Time.time + FireRate);
		}
		} else {
			// The exact-zero check starts an automatic reload. Reload's own guard ignores this
			// while a reload is already running.
			if (Ammo == 0) {
				OutOfAmmo();
			}
		}
	}

	public virtual IEnumerator Fire () {
		// Fire returns early if the cooldown has not elapsed; when the gun is also empty, it plays
		// the dry-fire sound and starts a reload.
		if (NextFireTime>Time.time) {
			if (Ammo <= 0) {
			WeaponAudioSource.PlayOneShot (DryFireSound,0.5f);
			OutOfAmmo ();
				}
			yield break;
		}	
		GameObject MuzzleFlashClone = (GameObject)Instantiate (MuzzleFlash, MuzzleFlashSource.position, MuzzleFlashSource.rotation);
		GameObject MuzzleFlashTrailClone = (GameObject)Instantiate (MuzzleFlashTrail, MuzzleFlashSource.position, MuzzleFlashSource.rotation);	
		Rigidbody ShellClone = null;
		// Each axis gets up to ±0.01 × TriggerTime. At TriggerTime 10 that is ±0.1 added to the
		// local forward vector before it is turned into world space.
		Vector3 Noise = new Vector3(Random.Range(-0.01f,0.01f) * TriggerTime, Random.Range(-0.01f,0.01f) * TriggerTime, Random.Range(-0.01f,0.01f) * TriggerTime);
		Vector3 FireDirection = Muzzle.TransformDirection (Vector3.forward + Noise);
		RaycastHit Hit=new RaycastHit();
		Vector3 Position = Muzzle.position;
		if (Physics.Raycast (Position, FireDirection, out Hit, Range, Layer.value)) {
			Vector3 Contact = Hit.point;
			// The decal's up axis is aligned with the surface normal of the hit.
			Quaternion Rotation = Quaternion.FromToRotation (Vector3.up, Hit.normal);	
			// Only hits re-aim the trail at the contact point; misses keep the muzzle's rotation.
			MuzzleFlashTrailClone.transform.rotation = (Quaternion.LookRotation(Contact-MuzzleFlashTrailClone.transform.position));
			if (Hit.rigidbody) {
				Hit.rigidbody.AddForceAtPosition (FireForce * FireDirection, Hit.point);
			}
			if (Hit.transform.tag == "Untagged" || Hit.transform.tag == "Metal" || Hit.transform.tag == "Plastic" || Hit.transform.tag == "Dirt") {	
				GameObject Default1 = (Instantiate (UntaggedDecal, Contact, Rotation)) as GameObject;
				Hit.collider.SendMessageUpwards ("ApplyDamage", DamageWeapon, SendMessageOptions.DontRequireReceiver);		
				// The decal is parented to the hit object so it moves with that object.
				Default1.transform.parent = Hit.transform;
			}
			if (Hit.transform.tag == "Water") {	
				GameObject Default1w = (Instantiate (WaterDecal, Contact, Rotation)) as GameObject;
				Hit.collider.SendMessageUpwards ("ApplyDamage", DamageWeapon, SendMessageOptions.DontRequireReceiver);		
				Default1w.transform.parent = Hit.transform;
			}			
			if (Hit.transform.tag == "Enemy") {
				GameObject Default2 = (Instantiate (EnemyDecal, Contact, Rotation)) as GameObject;
				Hit.collider.SendMessageUpwards ("ApplyDamage", DamageWeapon, SendMessageOptions.DontRequireReceiver);			
				Default2.transform.parent = Hit.transform;
				// This repeats the same raycast and pushes any rigidbody hit a second time with
				// FireForce.
				if (Physics.Raycast (Position, FireDirection, out Hit, Range, Layer.value)) {
					if (Hit.rigidbody) {
						Hit.rigidbody.AddForceAtPosition (FireForce * FireDirection, Hit.point);
					}
				}
			}
		}
		// The integer Random.Range excludes the upper bound, so any FireSound clip can be picked.
		WeaponAudioSource.PlayOneShot (FireSound[Random.Range(0, FireSound.Length)],1.0f);
		LastFrameShot = Time.frameCount;
		// Rewinding first restarts the fire animation even while it is still playing from the
		// previous shot.
		WeaponObjectAnimation.animation.Rewind(FireAnimation);
		WeaponObjectAnimation.animation.Play(FireAnimation);
		KickBack ();
		// Ammo drops before the yield, so the HUD and the next gate see the new count at once.
		Ammo--;
		yield return new WaitForSeconds(ShellDelay);
		ShellClone = (Rigidbody)Instantiate(Shell,ShellSource.transform.position, ShellSource.transform.rotation);
		// The integer Random.Range gives an upward speed of 4 or 5 and a sideways speed of 2,
		// along this object's local axes.
		ShellClone.velocity = transform.TransformDirection (Vector3.up * Random.Range(4, 6) + Vector3.right * Random.Range(2, 3));	
	}

	public virtual void OutOfAmmo () {
		StartCoroutine (Reload ());
	}
	
	public virtual IEnumerator Reload () {
		// The guard stops overlapping reloads, because each reload runs as its own coroutine.
		if (Reloading) {
			yield break;
		}
		if (AmmoMode == Weapon4AmmoEnum.Clips) {	
			Reloading = true;	
			if (Rounds > 0 && Ammo != Bullets) {
				WeaponObjectAnimation.animation[ReloadAnimation].speed = ReloadAnimationSpeed;
				WeaponObjectAnimation.animation.Play(ReloadAnimation, PlayMode.StopAll);
				WeaponObjectAnimation.animation.CrossFade(ReloadAnimation);
				WeaponAudioSource.PlayOneShot (ReloadSound,0.5f);
				yield return new WaitForSeconds(ReloadTime);
				// In Clips mode each reload costs one clip, whatever is left in the magazine.
				Rounds--;
				Ammo = Bullets;
			}
			Reloading = false;
			IsFiring = false;
		}
		if (AmmoMode == Weapon4AmmoEnum.Bullets) {
			if (Rounds > 0 && Ammo != Bullets) {
				// With a large reserve, only the missing rounds are taken. For example, Ammo 10
				// and Bullets 25 takes 15 from Rounds.
				if (Rounds > Bullets) {
					Reloading = true;
					WeaponObjectAnimation.animation[ReloadAnimation].speed = ReloadAnimationSpeed;
					WeaponObjectAnimation.animation.Play(ReloadAnimation, PlayMode.StopAll);
					WeaponObjectAnimation.animation.CrossFade(ReloadAnimation);
					WeaponAudioSource.PlayOneShot (ReloadSound,0.5f);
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
				WeaponAudioSource.PlayOneShot (ReloadSound,0.5f);
				yield return new WaitForSeconds(ReloadTime);
				// The clamp takes Bullets, bounded by Rounds and Ammo + Rounds. With Bullets 25,
				// Rounds 8 and Ammo 10, Clamp(25, 8, 18) gives 18, so Rounds drops by 8 to 0 and
				// Ammo becomes 18.
				int Bullet = Mathf.Clamp(Bullets,Rounds, (Ammo + Rounds));
				Rounds -= (Bullet - Ammo);
				Ammo = Bullet;
				Reloading = false;
				yield break;
			}	
		}
	}

	/// <summary>
	/// Each shot pulls the hands back 0.05 along local z, pitches them 2.5 degrees, and turns them
	/// a random yaw of up to ±1 degree. The camera pitches 0.5 degrees with up to ±0.5 degrees of
	/// yaw.
	/// </summary>
	public virtual void KickBack() {
		KickRoot.localPosition = new Vector3(KickRoot.localPosition.x, KickRoot.localPosition.y, KickRoot.localPosition.z - KickRollback);
		KickRoot.localRotation = Quaternion.Euler(KickRoot.localRotation.eulerAngles - new Vector3(KickUpside, Random.Range(-KickSideways, KickSideways), 0));
		KickCamRoot.localRotation = Quaternion.Euler(KickCamRoot.localRotation.eulerAngles - new Vector3(KickCamUpside, Random.Range(-KickCamSideways, KickCamSideways), 0));
	}
	
	public virtual void OnGUI () {
		if (Time.timeScale != 0) {
		if (canInput) {
		if (Selected) {
		if (showCrosshair) {
			GUI.depth = 1;
			var c = GUI.color;
			// The transparency is applied through GUI.color, so it tints the crosshair texture
			// drawn below.
			c.a = transparent;
			GUI.color = c;	
			// Screen.width / 100 is integer division: a 1920-wide screen gives 19, so a 64-pixel
			// crosshair draws at 64 × 0.025 × 19 ≈ 30.4 pixels.
			adjustScale = Mathf.RoundToInt(Screen.width/100);
			// Subtracting the scaled size from the screen size and halving the result centers the
			// crosshair.
			GUI.DrawTexture (new Rect ((Screen.width - crosshair.width * scale*adjustScale)/ 2, (Screen.height - crosshair.height * scale*adjustScale)/ 2, crosshair.width*scale*adjustScale, crosshair.height*scale*adjustScale), crosshair);
			}
		}
		}
		}
	}
}
