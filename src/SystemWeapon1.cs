/*
 * Runs a first-person gun each frame while Selected. Update maps the clip count (Ammo) and the
 * reserve (Rounds) onto 11-step bar textures and tints, reads the Fire and Reload buttons, and
 * raises or lowers TriggerTime, which scales shot spread. SingleFire schedules shots by FireRate
 * and starts one Fire coroutine per due shot. Fire raycasts from the muzzle with noise, pushes
 * rigidbodies, spawns tag-based decals, sends ApplyDamage, plays sound and animation, kicks the
 * weapon and camera roots, spends one Ammo and ejects a shell after ShellDelay. Reload refills the
 * clip from Rounds, as whole clips or bullet by bullet per AmmoMode, guarded by the shared
 * Reloading flag, and OnGUI draws a centred crosshair.
 */
using UnityEngine;
using System.Collections;

// Firearms mechanism for player2
// This script is designed for "Halo animated Sci-fi  Weapon_Legacy" prefab

[ System.Serializable ]
public class SystemWeapon1 : MonoBehaviour {
	/// <summary>
	/// canInput gates fire input, reload input and the crosshair; while it is false, Update still
	/// refreshes the bars and the accuracy value.
	/// </summary>
	public bool		canInput 				= true;
	
	// WEAPON SETTING
	public			bool	Selected				= true;

	// FIRE MODE
	public 			bool	SingleModeFire;
	/// <summary>
	/// If both modes are set, the first Fire press clears AutomaticModeFire and fires single;
	/// holding Fire with only AutomaticModeFire clears SingleModeFire.
	/// </summary>
	public 			bool	AutomaticModeFire;

	// MUZZLE
	public			Transform	Muzzle;
	
	// AUDIO
	public			AudioSource	WeaponAudioSource;
	public			AudioClip[]	FireSound;
	public			AudioClip	ReloadSound;
	public 			AudioClip	DryFireSound;
	
	// WEAPON OBJECT (3D MODEL)
	public			GameObject	WeaponObjectAnimation;
	
	// ANIMATION
	public 			string		FireAnimation				= "Fire";
	public			string		ReloadAnimation				= "Reload";
	
	// DAMAGE
	public			float		DamageWeapon				= 5f;
	
	// LAYER
	public 			LayerMask	Layer;
	/// <summary>
	/// AmmoMode picks how Reload draws from Rounds: Clips spends one Rounds per reload, Bullets
	/// spends only the missing bullets.
	/// </summary>
	public			Weapon1AmmoEnum		AmmoMode			= Weapon1AmmoEnum.Clips;
	
	// AMMO BAR 
	public			Texture[]	AmmoTexture;
	public 			Material	AmmoMaterial;

	/// <summary>
	/// Both flags are cleared at the start of every selected Update, because Rounds is clamped to
	/// RoundsLimit and so always passes the 100% test, and are set again only if the reserve is
	/// still empty.
	/// </summary>
	private bool 	low_rounds;
	private bool	low_ammo;
	
	private Color	color;
	private float	duration				= 1;
	/// <summary>
	/// The clip bar tint returns to white at 0.1 alpha each selected frame and turns yellow, then
	/// red, as the clip runs down with no reserve left.
	/// </summary>
	private float	red						= 1f;
	private float	green					= 1f;
	private float	blue					= 1f;
	private float	alpha					= 0.1f;
	
	// ROUND BAR
	public			Texture[]	RoundsTexture;
	public			Material	RoundsMaterial;
	
	// AMMO / ROUNDS
	public 			int		Ammo					= 25;
	/// <summary>
	/// Bullets is the clip size: Reload fills Ammo up to it and the clip bar percentages are taken
	/// of it. Being private, it does not follow inspector edits to Ammo.
	/// </summary>
	private			int		Bullets					= 25;
	/// <summary>
	/// In Clips mode Rounds counts spare clips, in Bullets mode loose bullets.
	/// </summary>
	public 			int		Rounds					= 250;
	public			int		RoundsLimit				= 250;

	// RATE OF FIRE
	public 			float	FireRate				= 0.1f;
	private			float	FireRateDefault			= 0.0f;
	
	// SPEED AND TIMING
	public			float	ReloadTime				= 1f;
	public			float	ReloadAnimationSpeed	= 3f;
	
	// RANGE AND FORCE
	public 			float	Range					= 500f;
	public 			float	FireForce				= 100f;
	
	// FIRE KICK
	public			Transform	KickRoot;
	public			Transform 	KickCamRoot;
	/// <summary>
	/// KickBack subtracts these on each shot from local z and from the pitch and yaw Euler angles.
	/// </summary>
	private			float 	KickRollback 			= 0.05f;
	private			float 	KickUpside 				= 2.5f;
	private 		float 	KickSideways 			= 1.0f;
	private			float	KickCamUpside			= 0.5f;
	private			float	KickCamSideways			= 0.5f;
	
	// BULLET HOLE
	public 			GameObject	UntaggedDecal;
	public 			GameObject	WaterDecal;
	public 			GameObject	EnemyDecal;
	
	// ACCURACY
	private			float	BaseAccuracy			= 1f;
	private			float	AccuracyIncreaseOverTime= 0.1f;
	private			float	AccuracyDecreaseOverTime= 0.25f;
	private 		float	MaximumAccuracy			= 10f;
	private			float	TriggerTime 			= 5f;
	
	// RELOADING
	public			bool	Reloading;

	private			int	LastFrameShot			= -10;
	/// <summary>
	/// Time of the next scheduled shot. SingleFire advances it by FireRate per shot, and Update
	/// clears IsFiring once it has passed.
	/// </summary>
	private			float	NextFireTime			= 0.0f;
	private			bool	IsFiring;
	
	// MUZZLE
	public 			Transform	MuzzleFlashSource;
	public 			GameObject	MuzzleFlash;
	public			GameObject	MuzzleFlashTrail;
	
	// SHELL
	public 			Rigidbody	Shell;
	public 			Transform	ShellSource;
	public			float	ShellDelay			= 0f;
	
	private			float	changeFireRate		= 0.5f;
	private			float	nextChangeFireTime	= 0f;
	
	// CROSSHAIR
	public bool 	showCrosshair				= true;
	public Texture2D crosshair;
	private float 	transparent					= 0.1f;
	private float 	scale						= 0.025f;
	private float 	adjustScale;

	// WEAPON INITIAL STATE
	public virtual void Start () {
		FireRateDefault 				= FireRate;
		// Start hides both bars with zero alpha; selected Updates set their colours after that.
		RoundsMaterial.color 			= new Color(1, 1, 1, 0);
		AmmoMaterial.color				= new Color(1, 1, 1, 0);
	}	
	
	public virtual void Update () {
		
		// WEAPON ROUNDS
		if (Rounds > RoundsLimit) {
			// Any excess is cut back every frame, even when the weapon is not selected.
			Rounds = RoundsLimit;
		}
				
		// IF WEAPON IS SELECTED
		if (Selected) {
			
			// ROUNDS BAR
			if(Rounds <= RoundsLimit * 100 / 100) {
				// Every threshold uses <= and overwrites the texture, so the lowest passing one
				// wins; RoundsTexture and AmmoTexture need at least 11 entries. Integer math with
				// RoundsLimit 250: Rounds 100 passes 40% (100) but not 30% (75), so the bar ends
				// on texture 4.
				RoundsMaterial.mainTexture = RoundsTexture[10];
				low_rounds = false;
				low_ammo = false;
				red = 1f;
				green = 1f;
				blue = 1f;
				alpha = 0.1f;
			}

			if(Rounds <= RoundsLimit * 90 / 100) {
				RoundsMaterial.mainTexture = RoundsTexture[9];
			}
			
			if(Rounds <= RoundsLimit * 80 / 100) {
				RoundsMaterial.mainTexture = RoundsTexture[8];
			}
			
			if(Rounds <= RoundsLimit * 70 / 100) {
				RoundsMaterial.mainTexture = RoundsTexture[7];
			}
			
			if(Rounds <= RoundsLimit * 60 / 100) {
				RoundsMaterial.mainTexture = RoundsTexture[6];
			}
			
			if(Rounds <= RoundsLimit * 50 / 100) {
				RoundsMaterial.mainTexture = RoundsTexture[5];
			}
			
			if(Rounds <= RoundsLimit * 40 / 100) {
				RoundsMaterial.mainTexture = RoundsTexture[4];
			}
			
			if(Rounds <= RoundsLimit * 30 / 100) {
				RoundsMaterial.mainTexture = RoundsTexture[3];
			}

			if(Rounds <= RoundsLimit * 20 / 100) {
				RoundsMaterial.mainTexture = RoundsTexture[2];
			}
			
			if(Rounds <= RoundsLimit * 10 / 100) {
				RoundsMaterial.mainTexture = RoundsTexture[1];
			}
			
			// An empty reserve shows texture 0 and sets low_rounds, which the clip thresholds
			// below read in the same frame.
			if(Rounds <= 0) {
				RoundsMaterial.mainTexture = RoundsTexture[0];
				low_rounds = true;
			}
			
			// AMMO BAR
			if(Ammo <= Bullets * 100 / 100) {
				// Same scheme with Bullets 25: 30% is 7 and 10% is 2, so Ammo 2 ends on texture 1.
				AmmoMaterial.mainTexture = AmmoTexture[10];
			}
			
			if(Ammo <= Bullets * 90 / 100) {
				AmmoMaterial.mainTexture = AmmoTexture[9];
			}
			
			if(Ammo <= Bullets * 80 / 100) {
				AmmoMaterial.mainTexture = AmmoTexture[8];
			}
			
			if(Ammo <= Bullets * 70 / 100) {
				AmmoMaterial.mainTexture = AmmoTexture[7];
			}
			
			if(Ammo <= Bullets * 60 / 100) {
				AmmoMaterial.mainTexture = AmmoTexture[6];
			}
			
			if(Ammo <= Bullets * 50 / 100) {
				AmmoMaterial.mainTexture = AmmoTexture[5];
			}
			
			if(Ammo <= Bullets * 40 / 100) {
				AmmoMaterial.mainTexture = AmmoTexture[4];
			}
			
			if(Ammo <= Bullets * 30 / 100) {
				AmmoMaterial.mainTexture = AmmoTexture[3];
				// A low clip starts flashing only when the reserve is empty: yellow with duration
				// 0.5 at 30% or less, red with 0.1 at 10% or less.
				if(low_rounds) {
					low_ammo = true;
					duration = 0.5f;
					red = 1f;
					green = 1f;
					blue = 0f;
				}
			}

			if(Ammo <= Bullets * 20 / 100) {
				AmmoMaterial.mainTexture = AmmoTexture[2];
			}
			
			if(Ammo <= Bullets * 10 / 100) {
				AmmoMaterial.mainTexture = AmmoTexture[1];
				if(low_rounds) {
					duration = 0.1f;
					red = 1f;
					green = 0f;
					blue = 0f;
				}
			}

		
			if(Ammo <= 0) {
				AmmoMaterial.mainTexture = AmmoTexture[0];
			}
			
			if(low_ammo) {
				RoundsMaterial.color 	= new Color(1, 1, 1, 0.1f);
				// PingPong divided by duration sweeps alpha 0→1→0; with duration 0.5 one full
				// cycle takes a second. The rounds bar stays at 0.1 alpha either way.
				alpha					= Mathf.PingPong(Time.time, duration) / duration;
				AmmoMaterial.color		= new Color(red, green, blue, alpha);
			} else {
				RoundsMaterial.color 	= new Color(1, 1, 1, 0.1f);
				AmmoMaterial.color		= new Color(red, green, blue, alpha);
			}
			
			// FIRE (SINGLE)
			if (Time.timeScale != 0 && canInput && Input.GetButtonDown("Fire")) {
				if (SingleModeFire) {
					AutomaticModeFire = false;
					SingleFire();
				}
				if (Ammo > 0) {
					IsFiring = true;
				}
			}

			// FIRE (AUTOMATIC)
			if (Time.timeScale != 0 && canInput && Input.GetButton("Fire") && AutomaticModeFire) {
				SingleModeFire = false;
				SingleFire();
				if (Ammo > 0) {
					IsFiring = true;
				}
			}
			

			// RELOADING
			if (Time.timeScale != 0 && canInput && Input.GetButtonDown("Reload")) {

				StartCoroutine(Reload());
			}
			
			
			// ACCURACY
			if (IsFiring) {
				TriggerTime 		+= AccuracyIncreaseOverTime;
			}
			else {
				TriggerTime 		-= AccuracyDecreaseOverTime;
			}

			if (TriggerTime 		> MaximumAccuracy) {
				TriggerTime 		= MaximumAccuracy;
			}
			if (TriggerTime 		< BaseAccuracy) {
				TriggerTime 		= BaseAccuracy;
			}
			
			// IsFiring stays true until the next scheduled shot time passes, so each shot keeps
			// the spread growing for about one FireRate.
			if (NextFireTime <= Time.time) {
				IsFiring = false;
			}
		}
	}
	
	// SINGLE FIRE CALLING
	public virtual void SingleFire () {
		// Only Ammo exactly 0 triggers OutOfAmmo; during a reload, Reload returns at once because
		// Reloading is already set.
		if (Reloading || Ammo <= 0) {
			if (Ammo == 0) {
				OutOfAmmo();
			}
			return;
		}
		// If the schedule lags more than FireRate behind, it restarts one frame back. With
		// FireRate 0.1 and deltaTime 0.016, the loop fires one shot now instead of a catch-up
		// burst.
		if (!(Time.time - FireRate <= NextFireTime)) {
			NextFireTime = Time.time - Time.deltaTime;
		}
		// Fires every shot whose scheduled time has passed and advances the schedule by FireRate
		// each time. A long frame can fire more than one shot here, as long as the clip holds
		// rounds.
		while (NextFireTime < Time.time && Ammo > 0) {
			// Fire runs synchronously up to its first yield, so Ammo is decremented before the
			// loop checks it again.
			StartCoroutine(Fire());
			NextFireTime += FireRate;
		}
	}
	
	// FIRE FUNCTION
	public virtual IEnumerator Fire () {
		// From SingleFire's loop this guard passes, since NextFireTime is advanced only after
		// StartCoroutine returns.
		if (NextFireTime <= Time.time) {
		// PARTICLE FIRING
		GameObject MuzzleFlashClone = (GameObject) Instantiate(this.MuzzleFlash, MuzzleFlashSource.position, MuzzleFlashSource.rotation);
		GameObject MuzzleFlashTrailClone = (GameObject) Instantiate(this.MuzzleFlashTrail, MuzzleFlashSource.position, MuzzleFlashSource.rotation);
		
		// SHELL FIRING
		Rigidbody ShellClone = null;
		
		// Each axis gets ±0.01 × TriggerTime: ±0.01 at base accuracy, ±0.1 at maximum, added to
		// local forward before turning into world space.
		Vector3 Noise = new Vector3(Random.Range(-0.01f, 0.01f) * TriggerTime, Random.Range(-0.01f, 0.01f) * TriggerTime, Random.Range(-0.01f, 0.01f) * TriggerTime);
		Vector3 FireDirection = Muzzle.TransformDirection((Vector3.forward + Noise));
		
		// RAYCAST
		RaycastHit Hit = new RaycastHit();
		
		Vector3 Position = Muzzle.position;
		// Only colliders on Layer within Range are hit; a miss still spawns the flash, plays the
		// sound, kicks and spends a bullet.
		if (Physics.Raycast(Position, FireDirection, out Hit, Range, Layer.value)) {
			Vector3 Contact = Hit.point;
	
			// The decal's up axis is turned onto the surface normal, and the trail clone is aimed
			// at the hit point.
			Quaternion Rotation = Quaternion.FromToRotation(Vector3.up, Hit.normal);
			MuzzleFlashTrailClone.transform.rotation = Quaternion.LookRotation(Contact - MuzzleFlashTrailClone.transform.position);
	 		
			if (Hit.rigidbody) {
				Hit.rigidbody.AddForceAtPosition(FireForce * FireDirection, Hit.point);
			}
			// DECAL CONTROL /////////////////////////////////
			if (Hit.transform.tag == "Untagged") {
				GameObject Default1 = Instantiate(UntaggedDecal, Contact, Rotation) as GameObject;
				Hit.collider.SendMessageUpwards("ApplyDamage",DamageWeapon,SendMessageOptions.DontRequireReceiver); 
		        Default1.transform.parent = Hit.transform;
			}
			if (Hit.transform.tag == "Metal") {
				GameObject Default1 = Instantiate(UntaggedDecal, Contact, Rotation) as GameObject;
				Hit.collider.SendMessageUpwards("ApplyDamage",DamageWeapon,SendMessageOptions.DontRequireReceiver); 
		        Default1.transform.parent = Hit.transform;
			}
			if (Hit.transform.tag == "Plastic") {
				GameObject Default1 = Instantiate(UntaggedDecal, Contact, Rotation) as GameObject;
				Hit.collider.SendMessageUpwards("ApplyDamage",DamageWeapon,SendMessageOptions.DontRequireReceiver); 
		        Default1.transform.parent = Hit.transform;
			}
			if (Hit.transform.tag == "Dirt") {
				GameObject Default1 = Instantiate(UntaggedDecal, Contact, Rotation) as GameObject;
				Hit.collider.SendMessageUpwards("ApplyDamage",DamageWeapon,SendMessageOptions.DontRequireReceiver); 
		        Default1.transform.parent = Hit.transform;
			}
   			if (Hit.transform.tag == "Water") {  				
				GameObject Default1w = Instantiate(WaterDecal, Contact, Rotation) as GameObject;
				Hit.collider.SendMessageUpwards("ApplyDamage",DamageWeapon,SendMessageOptions.DontRequireReceiver); 
				Default1w.transform.parent = Hit.transform;
   			}
   			if (Hit.transform.tag == "Enemy") {
				GameObject Default2 = Instantiate(EnemyDecal, Contact, Rotation) as GameObject;
				Hit.collider.SendMessageUpwards("ApplyDamage",DamageWeapon,SendMessageOptions.DontRequireReceiver); 
				Default2.transform.parent = Hit.transform;
				// An Enemy hit casts the same ray again and applies FireForce once more to the
				// rigidbody it reaches.
				if (Physics.Raycast(Position, FireDirection, out Hit, Range, Layer.value)) {
					if (Hit.rigidbody) {
						Hit.rigidbody.AddForceAtPosition(FireForce * FireDirection, Hit.point);
					}
				}
			}
		}
		
		// FIRE SOUND
		WeaponAudioSource.PlayOneShot (FireSound[Random.Range(0, FireSound.Length)], 1f);
			
		// ANIMATION
		LastFrameShot = Time.frameCount;
		// Rewind before Play restarts the fire clip from its start on every shot.
		WeaponObjectAnimation.animation.Rewind(FireAnimation);
		WeaponObjectAnimation.animation.Play(FireAnimation);
		// KICK 
		KickBack();
		Ammo--;
		
		// SHELL CONTROL
		// SHELL DELAY
		yield return new WaitForSeconds(ShellDelay);
		// The shell gets an upward speed of 4 or 5 and a sideways speed of 2 in this object's
		// space, since integer Random.Range excludes its maximum.
		ShellClone = (Rigidbody) Instantiate(Shell, ShellSource.transform.position, ShellSource.transform.rotation);
		ShellClone.velocity = transform.TransformDirection((Vector3.up * Random.Range(4,6)) + (Vector3.right * Random.Range(2,3))) ;
		} else {
			// DRY FIRE
			if (Ammo <= 0) {
				WeaponAudioSource.PlayOneShot (DryFireSound, 0.5f);
				OutOfAmmo();
			}
		}
	}
	
	// OUT OF AMMO
	public virtual void OutOfAmmo () {
		StartCoroutine(Reload());
	}
	
	// RELOAD
	public virtual IEnumerator Reload () {
		if(Reloading) {
			yield break;
		}
		
		if(AmmoMode == Weapon1AmmoEnum.Clips) {
			Reloading 					= true;
			// Clips mode needs a spare clip and a clip that is not full. After ReloadTime it
			// spends one Rounds and sets Ammo to Bullets, so the leftover bullets are not returned
			// to Rounds.
			if (Rounds > 0 && Ammo != Bullets) {
				WeaponObjectAnimation.animation[ReloadAnimation].speed = ReloadAnimationSpeed;
				WeaponObjectAnimation.animation.Play(ReloadAnimation, PlayMode.StopAll);
				WeaponObjectAnimation.animation.CrossFade(ReloadAnimation);
				WeaponAudioSource.PlayOneShot (ReloadSound, 0.5f);
				yield return new WaitForSeconds(ReloadTime);
				Rounds						--;
				Ammo						= Bullets;
			}
			Reloading 					= false;
			IsFiring 					= false;
		}
		
		if(AmmoMode == Weapon1AmmoEnum.Bullets) {
			int		Bullet				= 0;
			
			if (Rounds > 0 && Ammo != Bullets) {
				// With more reserve than a clip, exactly the missing bullets move: Ammo 5 and
				// Rounds 100 become Ammo 25 and Rounds 80.
				if(Rounds > Bullets) {
					Reloading 					= true;
					WeaponObjectAnimation.animation[ReloadAnimation].speed = ReloadAnimationSpeed;
					WeaponObjectAnimation.animation.Play(ReloadAnimation, PlayMode.StopAll);
					WeaponObjectAnimation.animation.CrossFade(ReloadAnimation);
					WeaponAudioSource.PlayOneShot (ReloadSound, 0.5f);
					yield return new WaitForSeconds(ReloadTime);
					Rounds					-= (Bullets - Ammo);
					Ammo					= Bullets;
					Reloading 				= false;
					yield break;
				}
				
				Reloading 					= true;
				WeaponObjectAnimation.animation[ReloadAnimation].speed = ReloadAnimationSpeed;
				WeaponObjectAnimation.animation.Play(ReloadAnimation, PlayMode.StopAll);
				WeaponObjectAnimation.animation.CrossFade(ReloadAnimation);
				WeaponAudioSource.PlayOneShot (ReloadSound, 0.5f);
				yield return new WaitForSeconds(ReloadTime);
				// Here Rounds ≤ Bullets, so the clamp gives Ammo + Rounds capped at Bullets. Ammo
				// 5 and Rounds 10 give Clamp(25,10,15) = 15, leaving Rounds 0; Ammo 5 and Rounds
				// 25 give 25, leaving Rounds 5.
				Bullet						= Mathf.Clamp(Bullets, Rounds, (Ammo + Rounds));
				Rounds						-= (Bullet - Ammo);
				Ammo						= Bullet;
				Reloading 					= false;
			}
		}
	}
	
	// KICK CONTROL
	public virtual void KickBack () {
		// KickRoot moves back 0.05 on local z and pitches 2.5° with ±1° of random yaw; the camera
		// root pitches 0.5° with ±0.5° of yaw.
		KickRoot.localPosition				= new Vector3(KickRoot.localPosition.x, KickRoot.localPosition.y, KickRoot.localPosition.z - KickRollback);
		KickRoot.localRotation				= Quaternion.Euler((KickRoot.localRotation.eulerAngles) - new Vector3(KickUpside, Random.Range(-KickSideways, KickSideways), 0f));
		KickCamRoot.localRotation			= Quaternion.Euler((KickCamRoot.localRotation.eulerAngles) - new Vector3(KickCamUpside, Random.Range(-KickCamSideways, KickCamSideways), 0f));
	}
	
	// GUI CONTROL
	public virtual void OnGUI () {
		
		// CROSSHAIR
		if (Time.timeScale != 0 && canInput) {
			if (Selected && showCrosshair) {
		 		GUI.depth = 1;
				Color guiColor = GUI.color;
				guiColor.a = transparent;
				GUI.color = guiColor;
				// adjustScale uses integer division: a width of 1920 gives 19, so a 64-pixel
				// crosshair draws 64 × 0.025 × 19 = 30.4 pixels wide, centred on screen at 0.1
				// alpha.
				adjustScale = Mathf.RoundToInt(Screen.width / 100);
				GUI.DrawTexture(new Rect((Screen.width - crosshair.width * scale * adjustScale) / 2, (Screen.height - crosshair.height * scale * adjustScale) / 2, crosshair.width * scale * adjustScale, crosshair.height * scale * adjustScale), crosshair);
			}
		}
	}
}
