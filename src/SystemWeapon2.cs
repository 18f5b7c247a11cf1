/*
 * A Unity component that runs a hitscan, multi-pellet weapon with two ammo modes. Each frame
 * Update turns Ammo and Rounds into HUD textures and tints, reads the Fire and Reload buttons, and
 * moves the TriggerTime spread value. SingleFire paces Fire coroutines by FireRate; each Fire
 * casts one ray per pellet, places decals, pushes rigidbodies, sends ApplyDamage, then plays sound
 * and animation, calls KickBack and spends one Ammo. An empty magazine goes through OutOfAmmo to
 * the Reload coroutine, whose Reloading flag stops SingleFire until both halves of ReloadTime
 * pass. OnGUI draws a centred crosshair.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] 

public class SystemWeapon2 : MonoBehaviour
{
	//CanInput
	public bool canInput = true;
	public bool Selected = true;
	
	//Weapon Type
	public bool SingleModeFire = false;
	public bool AutomaticModeFire = false;
	
	//Shotgun Pellets
	public int Pellets = 5;
	private int DefaultPellets;									//Don't modify this, default pellets is handle it from the starting to run the game
	
	//Sound	
	public Transform Muzzle;
	public AudioSource WeaponAudioSource;
	/// <summary>
	/// One clip is picked per shot with the integer Random.Range, which excludes its upper bound,
	/// so every index is reachable and the array needs at least one clip.
	/// </summary>
	public AudioClip[] FireSound;
	public AudioClip ReloadSound;
	public AudioClip DryFireSound;
	
	//Weapon Animation
	public GameObject WeaponObjectAnimation;
	public string FireAnimation = "Fire";					//Handle your own animations for each weapons
	public string ReloadAnimation = "Reload";				//Handle your own animations for each weapons
	public string ReloadStartAnimation = "ReloadStart";		//Handle your own animations for each weapons
	public string ReloadEndAnimation = "ReloadEnd";			//Handle your own animations for each weapons
	
	//Raycast
	public float DamageWeapon = 5;
	public LayerMask Layer;
	                                                            	
	//Ammo Textures Function
	public Weapon2AmmoEnum AmmoMode = Weapon2AmmoEnum.Clips;
	
	/// <summary>
	/// Update indexes AmmoTexture and RoundsTexture from 0 to 10, so each needs at least eleven
	/// entries: 10 for a full count, 0 for empty.
	/// </summary>
	public Texture[] AmmoTexture;
	public Material AmmoMaterial;
	
	/// <summary>
	/// low_rounds is set while Rounds is 0 or less; low_ammo is set only when that holds and the
	/// magazine is at or below 30%, and it stays set until Rounds rises above zero.
	/// </summary>
	private bool low_rounds;
	private bool low_ammo;
	
	private Color color;
	/// <summary>
	/// duration is the PingPong period of the flashing ammo material; red, green, blue and alpha
	/// are the tint Update writes to AmmoMaterial every frame.
	/// </summary>
	private float duration = 1;
	private float red = 1;
	private float green = 1;
	private float blue = 1;
	private float alpha = 0.1f;
	
	//Rounds Textures Function
	public Texture[] RoundsTexture;
	public Material RoundsMaterial;
	
    //Weapon Conditions
	public int Ammo = 10;											//Amount of amo current in your clip
	/// <summary>
	/// Magazine capacity: the 100% mark for the ammo texture steps and the refill target in Reload.
	/// </summary>
	private int Bullets = 10;										//Amount of max ammo in your clip
	
	/// <summary>
	/// In Clips mode Reload takes one from Rounds per reload, so it counts spare magazines; in
	/// Bullets mode it counts loose spare rounds.
	/// </summary>
	public int Rounds = 100;										//Total amount of rounds based on how much clips a weapon have
	public int RoundsLimit = 100;									//Total amount of Rounds Limit
	
	/// <summary>
	/// Seconds between shots; SingleFire advances NextFireTime by this much for each Fire it
	/// starts.
	/// </summary>
	public float FireRate = 0.1f;									//Fire Rate
	private float FireRateDefault;									//Don't modify this, default fire rate is handle it from the starting to run the game
	public float ReloadTime = 1.0f;									//Reload time
	public float ReloadAnimationSpeed = 3.0f;						//Reload animation speed base on reload time
	public float Range = 500.0f;									//Range of the weapon
	public float FireForce = 100.0f;								//Fire force of the weapon
	
	//Kickback Function
	public Transform KickRoot;										//Kick up the weapon
	public Transform KickCamRoot;									//Kick up the camera
	private float KickRollback = 0.25f;								//How much rollback to the weapon
	private float KickUpside = 10;									//How much kick up the weapon
	private float KickSideways = 5;									//How much kick sideways the weapon
	private float KickCamUpside = 2.5f;								//How much kick up the camera
	private float KickCamSideways = 2.5f;							//How much kick sideways the camera
	
	//Decal and Bullet Hole System														
    public GameObject UntaggedDecal;								//Decal for untagged target, ex: wood, concrete, etc
	public GameObject WaterDecal;									//Decal for water target, ex: water, blood
	public GameObject EnemyDecal;									//Decal for enemy target, ex: human, monster, etc
	
	//Accuracy
	private float BaseAccuracy = 1.0f;						//The accuracy of the weapon innit
	private float AccuracyIncreaseOverTime = 0.1f;			//Accuracy will decrease when the weapon is in fire
	private float AccuracyDecreaseOverTime = 0.25f;			//Accuracy will stable when the weapon is stopped
	private float MaximumAccuracy = 10.0f;					//Maximum lowered the accuracy when the weapon is in fire
	
	//Crosshair
	public bool showCrosshair = true;
	public Texture2D crosshair;
	private float TriggerTime = 5.0f;
	public bool Reloading = false;
	private int LastFrameShot = -10;
	/// <summary>
	/// Game time of the next allowed shot, advanced by SingleFire and read by Fire and Update.
	/// </summary>
	private float NextFireTime;
	private bool IsFiring = false;
	private float transparent = 0.1f;
	private float scale = 0.025f;
	private float adjustScale;
	
	//Muzzle Flash
	public Transform MuzzleFlashSource;
	public GameObject MuzzleFlash;
	public GameObject MuzzleFlashTrail;

	//Shell
	public Rigidbody Shell;
	public Transform ShellSource;
	public float ShellDelay;
	
	private float changeFireRate = 0.5f;
	private float nextChangeFireTime;
	
    public void Start()
	{
		FireRateDefault = FireRate;
		DefaultPellets = Pellets;
		// Both HUD materials start fully transparent; Update gives them a visible alpha on its
		// first frame while Selected.
		RoundsMaterial.color = new Color(1, 1, 1, 0);
		AmmoMaterial.color = new Color(1, 1, 1, 0);
	}
	
    public void Update()
    {	
		//Ammos Textures
		if (Rounds > RoundsLimit) Rounds = RoundsLimit;
		
		// Everything below, including input and the accuracy update, runs only while Selected.
		if (Selected == true)
		{		
		
			//Rounds Ammo
			if (Rounds <= RoundsLimit * 100 / 100) RoundsMaterial.mainTexture = RoundsTexture[10];
			if (Rounds <= RoundsLimit * 90 / 100) RoundsMaterial.mainTexture = RoundsTexture[9];
			if (Rounds <= RoundsLimit * 80 / 100) RoundsMaterial.mainTexture = RoundsTexture[8];
			if (Rounds <= RoundsLimit * 70 / 100) RoundsMaterial.mainTexture = RoundsTexture[7];
			if (Rounds <= RoundsLimit * 60 / 100) RoundsMaterial.mainTexture = RoundsTexture[6];
			if (Rounds <= RoundsLimit * 50 / 100) RoundsMaterial.mainTexture = RoundsTexture[5];
			if (Rounds <= RoundsLimit * 40 / 100) RoundsMaterial.mainTexture = RoundsTexture[4];
			if (Rounds <= RoundsLimit * 30 / 100) RoundsMaterial.mainTexture = RoundsTexture[3];	
			if (Rounds <= RoundsLimit * 20 / 100) RoundsMaterial.mainTexture = RoundsTexture[2];
			if (Rounds <= RoundsLimit * 10 / 100) RoundsMaterial.mainTexture = RoundsTexture[1];
			if (Rounds <= 0) 
			{
				RoundsMaterial.mainTexture = RoundsTexture[0];
				low_rounds = true;
			}
			else 
			{
				// Any positive Rounds resets the warning state and the white, 0.1-alpha tint every
				// frame, so the ammo warning shows only once spare rounds are gone.
				low_rounds = false;
				low_ammo = false;
				red = 1;
				green = 1;
				blue = 1;
				alpha = 0.1f;
			}
			
			//Ammo
			if (Ammo <= Bullets * 100 / 100) AmmoMaterial.mainTexture = AmmoTexture[10];
			if (Ammo <= Bullets * 90 / 100) AmmoMaterial.mainTexture = AmmoTexture[9];
			if (Ammo <= Bullets * 80 / 100) AmmoMaterial.mainTexture = AmmoTexture[8];
			if (Ammo <= Bullets * 70 / 100) AmmoMaterial.mainTexture = AmmoTexture[7];
			if (Ammo <= Bullets * 60 / 100) AmmoMaterial.mainTexture = AmmoTexture[6];
			if (Ammo <= Bullets * 50 / 100) AmmoMaterial.mainTexture = AmmoTexture[5];
			if (Ammo <= Bullets * 40 / 100) AmmoMaterial.mainTexture = AmmoTexture[4];
			if (Ammo <= Bullets * 30 / 100) 
			{
				AmmoMaterial.mainTexture = AmmoTexture[3];
				if (low_rounds == true)
				{
					low_ammo = true;
					duration = 0.5f;
					red = 1;
					green = 1;
					blue = 0;
				}
			}	
			if (Ammo <= Bullets * 20 / 100) AmmoMaterial.mainTexture = AmmoTexture[2];
			if (Ammo <= Bullets * 10 / 100) 
			{
				AmmoMaterial.mainTexture = AmmoTexture[1];
				if (low_rounds == true)
				{
					duration = 0.1f;
					red = 1;
					green = 0;
					blue = 0;
				}
			}
			if (Ammo <= 0) AmmoMaterial.mainTexture = AmmoTexture[0];
			
			if (low_ammo == true)
			{		
				RoundsMaterial.color = new Color(1, 1, 1, 0.1f);
				// PingPong runs between 0 and duration, so dividing by duration gives alpha from 0
				// to 1; with duration 0.5, alpha is 0.5 at 0.25 s, 1 at 0.5 s and back to 0.5 at
				// 0.75 s.
				alpha = Mathf.PingPong(Time.time, duration) / duration;
				AmmoMaterial.color = new Color(red, green, blue, alpha);
			}
			else
			{
				RoundsMaterial.color = new Color(1, 1, 1, 0.1f);
				AmmoMaterial.color = new Color(red, green, blue, alpha);
			}
		
		//Fire
		if (Time.timeScale != 0 && canInput == true)
		{
		if (Input.GetButtonDown("Fire"))
		{
			// If both mode flags are set, the first press takes this branch and clears
			// AutomaticModeFire, so single mode remains.
			if (SingleModeFire == true)
			{
				AutomaticModeFire = false;
				SingleFire();
			}
			
			if (Ammo > 0) 
			{
				IsFiring = true;
			}
		}
		}
		
		if (Time.timeScale != 0 && canInput == true)
		{
		if (Input.GetButton("Fire"))
		{
			// A held button calls SingleFire every frame; FireRate pacing inside SingleFire limits
			// how many shots actually fire.
			if (AutomaticModeFire == true)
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

		//Reload
		if (Time.timeScale != 0 && canInput == true)
			if (Input.GetButtonDown("Reload"))
				StartCoroutine(Reload());
		
		//(With)Accuracy
		if (IsFiring == true) TriggerTime += AccuracyIncreaseOverTime;
		else TriggerTime -= AccuracyDecreaseOverTime;
		if (TriggerTime > MaximumAccuracy) TriggerTime = MaximumAccuracy;
		if (TriggerTime < BaseAccuracy) TriggerTime = BaseAccuracy;
		
		// IsFiring clears once the scheduled next shot time is reached, so TriggerTime only keeps
		// rising during sustained fire.
		if (NextFireTime <= Time.time)
		{
			IsFiring = false;
		}
		}
    }

    /// <summary>
    /// While Reloading, this only re-requests Reload when the magazine is empty, and Reload does
    /// nothing while the flag is set.
    /// </summary>
    public void SingleFire()
    {	
		if (Reloading == false)
		{
	    if (Ammo > 0)
	    {
	        // After a pause, NextFireTime snaps to the previous frame so at most one frame of
	        // backlog is fired. StartCoroutine runs Fire up to its first yield at once, so each
	        // Fire sees NextFireTime before the increment. With FireRate 0.1 and a 0.25 s frame,
	        // shots start at t-0.25, t-0.15 and t-0.05, and NextFireTime ends at t+0.05.
	        if (Time.time - FireRate > NextFireTime) NextFireTime = Time.time - Time.deltaTime;
			while(NextFireTime < Time.time) { StartCoroutine(Fire()); NextFireTime += FireRate; }
	    }
	    else
		{
			if (Ammo == 0)
			{
				 OutOfAmmo();
			}
		}
		}
		else
		if (Ammo == 0)
		OutOfAmmo();
    }

	public IEnumerator Fire()
    {
        // When called too early this branch is skipped and the coroutine just waits FireRate and
        // ends without firing.
        if (NextFireTime <= Time.time)
        {
			
			// A dry trigger plays the dry-fire clip and starts a reload instead of shooting.
			if (Ammo <= 0)
			{
			WeaponAudioSource.PlayOneShot(DryFireSound, 0.5f);
			OutOfAmmo();
			yield break;
			}
			
			GameObject MuzzleFlashClone = (GameObject)Instantiate(MuzzleFlash, MuzzleFlashSource.position, MuzzleFlashSource.rotation);
			Rigidbody ShellClone = null;
			RaycastHit Hit = new RaycastHit();
			Vector3 Position = Muzzle.position;
			
			
			// One ray, trail and damage message per pellet, each with noise of up to ±0.1 per axis
			// added to forward before conversion to world space; with Pellets 5 and DamageWeapon 5
			// a shot can send 25 damage in total.
			for (int i = 0; i < Pellets; i++)
			{
			Vector3 Noise = new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f));
			Vector3 FireDirection = Muzzle.TransformDirection(Vector3.forward + Noise);
			
			GameObject MuzzleFlashTrailClone = (GameObject)Instantiate(MuzzleFlashTrail, MuzzleFlashSource.position, MuzzleFlashSource.rotation);
				
				if (Physics.Raycast (Position, FireDirection, out Hit, Range, Layer.value))
				{
					Vector3 Contact = Hit.point;
					// Turns the decal so its up axis follows the surface normal.
					Quaternion Rotation = Quaternion.FromToRotation (Vector3.up, Hit.normal);
						
					// Only trails that hit are aimed at the contact; misses keep the muzzle
					// rotation.
					MuzzleFlashTrailClone.transform.rotation = Quaternion.LookRotation(Contact - MuzzleFlashTrailClone.transform.position);
						
						// Hit bodies with other tags get only this force, with no decal or damage.
						if (Hit.rigidbody)
							Hit.rigidbody.AddForceAtPosition(FireForce * FireDirection, Hit.point);
						//(Tag, Impact)
						if (Hit.transform.tag == "Untagged" || Hit.transform.tag == "Metal" || Hit.transform.tag == "Plastic" || Hit.transform.tag == "Dirt")  
						{
							GameObject Default1 = Instantiate(UntaggedDecal, Contact, Rotation) as GameObject;
							Hit.collider.SendMessageUpwards("ApplyDamage", DamageWeapon, SendMessageOptions.DontRequireReceiver); 
							// Parenting makes the decal move with the object it hit.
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
							if (Physics.Raycast (Position, FireDirection, out Hit, Range, Layer.value))
							{
								if(Hit.rigidbody)
									Hit.rigidbody.AddForceAtPosition(FireForce * FireDirection, Hit.point);
							}
						}
				}
				}
				
				WeaponAudioSource.PlayOneShot(FireSound[Random.Range(0,FireSound.Length)], 1);
				LastFrameShot = Time.frameCount;
				
				// Rewinding first restarts the fire clip on every shot, even mid-play.
				WeaponObjectAnimation.animation.Rewind(FireAnimation);
				WeaponObjectAnimation.animation.Play(FireAnimation);
				
				KickBack();
				
				// One Ammo per shot, however many pellets it fired.
				Ammo -= 1;
				
				yield return new WaitForSeconds (ShellDelay);
				
				ShellClone = (Rigidbody)Instantiate(Shell, ShellSource.transform.position, ShellSource.transform.rotation);
				// The integer Random.Range excludes its upper bound, so the upward speed is 4 or 5
				// and the sideways speed always 2, along the weapon's local axes.
				ShellClone.velocity = transform.TransformDirection(Vector3.up * Random.Range(4,6) + Vector3.right * Random.Range(2,3));
        }
        else
        {
            yield return new WaitForSeconds(FireRate);
        }
    }
    
    public void OutOfAmmo()
    {
        StartCoroutine(Reload());
    }
    
    public IEnumerator Reload()
    {
    	if (Reloading == false)
    	{
      
	      // Clips mode refills to full regardless of what was left and takes one from Rounds, e.g.
	      // Rounds 3 and Ammo 4 become 2 and 10. Counters change only after both animation halves,
	      // and Reloading is cleared even when there was nothing to reload.
	      if(AmmoMode == Weapon2AmmoEnum.Clips)
	      {
	      	Reloading = true;
	      
		      if (Rounds > 0 && Ammo != Bullets)
		      {					
				WeaponObjectAnimation.animation[ReloadStartAnimation].speed = ReloadAnimationSpeed;
				WeaponObjectAnimation.animation.Play(ReloadStartAnimation, PlayMode.StopAll);
				WeaponObjectAnimation.animation.CrossFade(ReloadStartAnimation);
				WeaponAudioSource.PlayOneShot(ReloadSound, 0.5f);
				
				yield return new WaitForSeconds (ReloadTime / 2);
				
				WeaponObjectAnimation.animation[ReloadEndAnimation].speed = ReloadAnimationSpeed;
				WeaponObjectAnimation.animation.Play(ReloadEndAnimation, PlayMode.StopAll);
				WeaponObjectAnimation.animation.CrossFade(ReloadEndAnimation);
				
				yield return new WaitForSeconds (ReloadTime / 2);
		        Rounds -= 1;																
		        Ammo = Bullets;
		      }
		      	Reloading = false;
		      	IsFiring = false;
	      }
	      
	      if (AmmoMode == Weapon2AmmoEnum.Bullets)
	      {
		      if (Rounds > 0 && Ammo != Bullets)
		      {
		      // Enough spare rounds: only the missing ones are moved, e.g. Rounds 50 and Ammo 3
		      // become 43 and 10.
		      if (Rounds > Bullets)
		      {
		      	Reloading = true;
			      	
		      	WeaponObjectAnimation.animation[ReloadStartAnimation].speed = ReloadAnimationSpeed;
				WeaponObjectAnimation.animation.Play(ReloadStartAnimation, PlayMode.StopAll);
				WeaponObjectAnimation.animation.CrossFade(ReloadStartAnimation);
				WeaponAudioSource.PlayOneShot(ReloadSound, 0.5f);
				
				yield return new WaitForSeconds (ReloadTime / 2);
				
				WeaponObjectAnimation.animation[ReloadEndAnimation].speed = ReloadAnimationSpeed;
				WeaponObjectAnimation.animation.Play(ReloadEndAnimation, PlayMode.StopAll);
				WeaponObjectAnimation.animation.CrossFade(ReloadEndAnimation);
				
				yield return new WaitForSeconds (ReloadTime / 2);
		        Rounds -= Bullets -  Ammo;																
		        Ammo = Bullets;
		        
		        Reloading = false;
		      }
	      
		      else
		      {
		      	Reloading = true;
		      	
		      	WeaponObjectAnimation.animation[ReloadStartAnimation].speed = ReloadAnimationSpeed;
				WeaponObjectAnimation.animation.Play(ReloadStartAnimation, PlayMode.StopAll);
				WeaponObjectAnimation.animation.CrossFade(ReloadStartAnimation);
				WeaponAudioSource.PlayOneShot(ReloadSound, 0.5f);
				
				yield return new WaitForSeconds (ReloadTime / 2);
				
				WeaponObjectAnimation.animation[ReloadEndAnimation].speed = ReloadAnimationSpeed;
				WeaponObjectAnimation.animation.Play(ReloadEndAnimation, PlayMode.StopAll);
				WeaponObjectAnimation.animation.CrossFade(ReloadEndAnimation);
				
				yield return new WaitForSeconds (ReloadTime / 2);
				
		        // Here Rounds is at most Bullets, so the clamp gives the smaller of Bullets and
		        // Ammo plus Rounds: Rounds 6 and Ammo 2 give 8, leaving Rounds 0; Rounds 8 and
		        // Ammo 5 give 10, leaving Rounds 3.
		        int Bullet = Mathf.Clamp(Bullets, Rounds, Ammo + Rounds);
		        Rounds -= Bullet -  Ammo;																
		        Ammo = Bullet;
		        Reloading = false;
			}
		     }
	      }
      } 
    }
    
    /// <summary>
    /// Each call subtracts from the current local pose, so kicks add up shot after shot: weapon
    /// back along z and up in pitch, and both roots by a random yaw within ±their sideways range.
    /// </summary>
    public void KickBack()
	{	
		//Kick root
		KickRoot.localPosition = new Vector3(KickRoot.localPosition.x, KickRoot.localPosition.y, KickRoot.localPosition.z - KickRollback);
		KickRoot.localRotation = Quaternion.Euler(KickRoot.localRotation.eulerAngles - new Vector3(KickUpside, Random.Range(-KickSideways, KickSideways), 0));
		
		//Kick cam root
		KickCamRoot.localRotation = Quaternion.Euler(KickCamRoot.localRotation.eulerAngles - new Vector3(KickCamUpside, Random.Range(-KickCamSideways, KickCamSideways), 0));
	}
	
	public void OnGUI() 
	{
		if (Time.timeScale != 0 && canInput == true)
		if (Selected == true)
		if (showCrosshair)
		{
			GUI.depth = 1;
			float GUIColor = transparent;
			Color CrosshairColor = GUI.color;
			CrosshairColor.a = GUIColor;
			// GUI.color keeps this alpha for anything drawn after it in this OnGUI call.
			GUI.color = CrosshairColor;
			// Screen.width / 100 is integer division, so a 1920-wide screen gives 19, and a
			// 64-pixel crosshair is drawn 64 × 0.025 × 19 = 30.4 pixels wide, centred by halving
			// the leftover width and height.
			adjustScale = Mathf.RoundToInt(Screen.width / 100);
			GUI.DrawTexture(new Rect((Screen.width- (crosshair.width * scale * adjustScale)) / 2,(Screen.height- (crosshair.height * scale * adjustScale)) / 2, (crosshair.width * scale * adjustScale), (crosshair.height * scale * adjustScale)),crosshair); 
		}
	}
}
