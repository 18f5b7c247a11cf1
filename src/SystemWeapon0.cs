/*
 * A melee weapon swings a fist or a rake while the Fire button is held, raycasting forward from
 * its transform to damage, push and decal what it hits, then playing a hit or miss animation and
 * sound. Melee reads range, damage, model and hit sounds from private fields that only
 * SetMeleeFist or SetMeleeRake assign, so one of them must run before the first swing. Each rake
 * hit on an "Enemy" spends one use, and at zero the rake parts are hidden and the weapon
 * controller's coroutine switches to the fist. OnGUI draws a faint centred crosshair.
 */
using UnityEngine;

[System.Serializable]
public class SystemWeapon0 : MonoBehaviour
{
	public bool canInput = true;
	
	public bool Selected = true;
	
	public WeaponController weaponController;
	
	private bool meleeRake;
	
	private GameObject meleeModel;
	
	public GameObject meleeFistModel;
	
	public GameObject meleeRakeModel;
	
	public string MeleeHitAnimation = "MeleeHit";
	
	public string MeleeMissAnimation = "MeleeMiss";
	
	public float AnimationSpeed = 3.0f;
	
	public GameObject[] meleeRakeBlood;
	
	public GameObject[] meleeRakePart;
	
	/// <summary>
	/// Overwritten in Start with the inspector value of meleeRakeCount, so SetMeleeRake can refill
	/// the count later.
	/// </summary>
	private int meleeRakeCountDefault = 10;
	
	public int meleeRakeCount = 10;
	
	private int DamageMelee;
	
	public int DamageMeleeFist = 25;
	
	public int DamageMeleeRake = 50;
	
	public LayerMask Layer;
	
	private float Range;
	
	public float RangeFist = 1.50f;
	
	public float RangeRake = 2.50f;
	
	public float MeleeForce = 100.0f;
	
	public AudioSource WeaponAudioSource;
	
	private AudioClip[] MeleeHitSound;
	
	public AudioClip[] MeleeFistHitSound;
	
	public AudioClip[] MeleeRakeHitSound;
	
	public AudioClip[] MeleeMissSound;
	
	public Material AmmoMaterial;
	
	public Material RoundsMaterial;
	
	public Transform KickCamRoot;
	
	private float KickCamUpside = -0.25f;
	
	private float KickCamSideways = -1.0f;
	
	public GameObject UntaggedDecal;
	
	public GameObject EnemyDecal;
	
	public GameObject RakeDecal;
	
	private float fireRate = 0.35f;
	
	private float nextFireTime;
	
	public bool showCrosshair = true;
	
	public Texture2D crosshair;
	
	private float transparent = 0.1f;
	
	private float scale = 0.025f;
	
	private float adjustScale;
	
	public virtual void  Start()
	{
		RoundsMaterial.color = new Color(1, 1, 1, 0);
		AmmoMaterial.color = new Color(1, 1, 1, 0);
		
		//Set the meleeRakeCount value.
		meleeRakeCountDefault = meleeRakeCount;
		foreach (GameObject go in meleeRakeBlood)
		{
			go.SetActive(false);
		}
		foreach (GameObject go in meleeRakePart)
		{
			go.SetActive(true);
		}
	}
	
	public virtual void  Update()
	{
		if (Selected)
		{
			// A swing needs Time.time past nextFireTime plus fireRate, and nextFireTime itself
			// already carries one fireRate: a swing at t=1.0 stores 1.35, so the next is allowed
			// only after t=1.70, making the real interval 0.7 s.
			if (Time.timeScale != 0 && canInput && (Input.GetButton("Fire")) && !(Time.time <= nextFireTime + fireRate))
			{
				nextFireTime = Time.time;
				Melee();
				nextFireTime += fireRate;
			}
			// Both materials are forced fully transparent every frame this weapon is selected, not
			// only once in Start.
			RoundsMaterial.color = new Color(1, 1, 1, 0);
			AmmoMaterial.color = new Color(1, 1, 1, 0);
			
		}
	}
	
	public virtual void  SetMeleeFist()
	{
		meleeRake = false;
		meleeModel = meleeFistModel;
		DamageMelee = DamageMeleeFist;
		Range = RangeFist;
		MeleeHitSound = MeleeFistHitSound;
	}
	
	public virtual void  SetMeleeRake()
	{
		meleeRakeCount = meleeRakeCountDefault;
		foreach (GameObject go in meleeRakeBlood)
		{
			go.SetActive(false);
		}
		foreach (GameObject go in meleeRakePart)
		{
			go.SetActive(true);
		}
		
		meleeRake = true;
		meleeModel = meleeRakeModel;
		DamageMelee = DamageMeleeRake;
		Range = RangeRake;
		MeleeHitSound = MeleeRakeHitSound;
	}
	
	public virtual void  Melee()
	{
		// Each axis gets up to 0.01 of random offset before the local-to-world transform, slightly
		// scattering the ray.
		Vector3 direction = new Vector3(Random.Range(-0.01f, 0.01f), Random.Range(-0.01f, 0.01f), Random.Range(-0.01f, 0.01f));

		Vector3 fwd = transform.TransformDirection(Vector3.forward + direction);

		RaycastHit hit = new RaycastHit();

		Vector3 CamPos = transform.position;
		
		if (Physics.Raycast(CamPos, fwd, out hit, Range, Layer.value))
		{
			Vector3 hitPoint = hit.point;
			
			Quaternion hitRotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
			
			if (hit.rigidbody)
			{
				hit.rigidbody.AddForceAtPosition(MeleeForce * fwd, hit.point);
			}
			// Only these four tags and "Enemy" get a decal and ApplyDamage; other tags still get
			// the push, animation, sound and kick. Decals are parented to the hit transform so
			// they follow it.
			if (hit.transform.tag == "Untagged" || hit.transform.tag == "Metal" || hit.transform.tag == "Plastic" || hit.transform.tag == "Dirt")
			{
				GameObject Decal = Instantiate(UntaggedDecal, hitPoint, hitRotation) as GameObject;
				hit.collider.SendMessageUpwards("ApplyDamage", DamageMelee, SendMessageOptions.DontRequireReceiver);
				Decal.transform.parent = hit.transform;
			}
			if (hit.transform.tag == "Enemy")
			{
				GameObject Decal = Instantiate(EnemyDecal, hitPoint, hitRotation) as GameObject;
				hit.collider.SendMessageUpwards("ApplyDamage", DamageMelee, SendMessageOptions.DontRequireReceiver);
				Decal.transform.parent = hit.transform;
				if (meleeRake)
				{
					foreach (GameObject go in meleeRakeBlood)
					{
						go.SetActive(true);
					}
					// The count stops at zero: with 10 uses the tenth Enemy hit reaches 0 and
					// leaves a RakeDecal, and the check after the hit or miss then switches to the
					// fist.
					if (meleeRakeCount > 0)
					{
						meleeRakeCount -= 1;
					}
					if (meleeRakeCount == 0)
					{
						GameObject decal = Instantiate(RakeDecal, hitPoint, hitRotation) as GameObject;
						decal.transform.parent = hit.transform;
					}
				}
	            // The same ray is cast again and any rigidbody it hits gets MeleeForce once more,
	            // so rigidbodies tagged Enemy are pushed twice per swing.
	            if (Physics.Raycast(CamPos, fwd, out hit, Range, Layer.value))
				{
					if (hit.rigidbody)
					{
						hit.rigidbody.AddForceAtPosition(MeleeForce * fwd, hit.point);
					}
				}
			}
			
			meleeModel.animation[MeleeHitAnimation].speed = AnimationSpeed;
			// The clip is started with StopAll and then cross-faded to itself at AnimationSpeed.
			meleeModel.animation.Play(MeleeHitAnimation, PlayMode.StopAll);
			meleeModel.animation.CrossFade(MeleeHitAnimation);
			
			// The integer Random.Range excludes its upper bound, so any clip in the array can be
			// chosen.
			WeaponAudioSource.PlayOneShot(MeleeHitSound[Random.Range(0, MeleeHitSound.Length)]);
			KickBack();
		}
		else
		{
			meleeModel.animation[MeleeMissAnimation].speed = AnimationSpeed;
			meleeModel.animation.Play(MeleeMissAnimation, PlayMode.StopAll);
			meleeModel.animation.CrossFade(MeleeMissAnimation);
			
			WeaponAudioSource.PlayOneShot(MeleeMissSound[Random.Range(0, MeleeMissSound.Length)], 0.5f);
			KickBack();
		}
		
		// Checked after both hits and misses, so the fist switch happens on the swing that used up
		// the last rake use.
		if (meleeRake && meleeRakeCount <= 0)
		{
			//Disable the rake part.
			foreach (GameObject go in meleeRakePart)
			{
				go.SetActive(false);
			}
			//Move to fist weapon.
			StartCoroutine(weaponController.GetWeapon0Fist());
		}
	}
	
	public virtual void  KickBack()
	{
		// Each call subtracts -0.25 from the X angle and a random yaw from -1 to 1 degree; nothing
		// here undoes it, so the offsets add up over swings.
		KickCamRoot.localRotation = Quaternion.Euler(KickCamRoot.localRotation.eulerAngles - new Vector3(KickCamUpside, Random.Range(-KickCamSideways, KickCamSideways), 0)); 
	}

	public virtual void OnGUI()
	{
		if (Time.timeScale != 0 && canInput && Selected && showCrosshair)
		{
			GUI.depth = 1; 
			Color guiColor = GUI.color;
			guiColor.a = transparent;
			GUI.color = guiColor;
			
			// Screen.width / 100 is integer division: at 1920 wide this gives 19, and a 64-pixel
			// crosshair is drawn 64 × 0.025 × 19 = 30.4 pixels square at alpha 0.1.
			adjustScale = Mathf.RoundToInt(Screen.width / 100);
			
			GUI.DrawTexture(new Rect((Screen.width - (crosshair.width * scale * adjustScale)) / 2, (Screen.height - (crosshair.height * scale * adjustScale)) / 2, crosshair.width * scale * adjustScale, crosshair.height * scale * adjustScale), crosshair);
		}
	}
}
