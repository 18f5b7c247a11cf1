/*
 * Handles a melee weapon. The Fire button swings a short raycast that pushes rigidbodies, leaves a
 * decal chosen by tag, sends ApplyDamage up the hit object's hierarchy and kicks the camera. The
 * Aim button casts a repair ray that sends a negative damage amount to player cars and panels.
 * Both actions share one cooldown and play their animations on meleeModel.
 */
using UnityEngine;

[System.Serializable]
public class SystemMelee : MonoBehaviour {

	public bool canInput = true;
	public bool Selected = true;
	public GameObject meleeModel = null;	
	public string MeleeHitAnimation = "MeleeHit";
	public string MeleeHealAnimation = "MeleeHeal";
	public string MeleeMissAnimation = "MeleeMiss";	
	public int DamageMelee = 0;
	public int HealMelee = 0;
	public LayerMask Layer;
	public float Range = 2.5f;
	public float MeleeForce = 100.0f;	
	public AudioSource WeaponAudioSource;
	public AudioClip[] MeleeHitSound;
	public AudioClip[] MeleeHealSound;
	public AudioClip[] MeleeMissSound;	
	public Transform KickCamRoot = null;
	float KickCamUpside = -1;
	float KickCamSideways = -1;
	public GameObject UntaggedDecal = null;
	public GameObject WaterDecal = null;
	public GameObject EnemyDecal = null;
	float fireRate = 0.5f;
	float nextFireTime = 0.0f;

	public virtual void Update () {
		
		if (Selected) {
			// Both buttons share nextFireTime, so one action blocks the other. The test adds
			// fireRate twice, so with a fireRate of 0.5 at most one action happens per second.
			if (Time.timeScale != 0 && canInput && Input.GetButton("Fire") && Time.time > nextFireTime + fireRate) {
				nextFireTime = Time.time;
				MeleeHit();
				nextFireTime += fireRate;
			}
			if (Time.timeScale != 0 && canInput && Input.GetButton("Aim") && Time.time > nextFireTime + fireRate) {
				nextFireTime = Time.time;
				MeleeHeal();
				nextFireTime += fireRate;
			}
		}
	}
	
	public virtual void MeleeHit() {
		
		Vector3 MeleeHitBoxNoise = new Vector3(Random.Range(-0.01f, 0.01f), Random.Range(-0.01f, 0.01f), Random.Range(-0.01f, 0.01f));
		Vector3 MeleeHitBoxDirection = transform.TransformDirection(Vector3.forward + MeleeHitBoxNoise);
		
		RaycastHit hit;
		
		Vector3 fwd = transform.position;
		
		// The ray starts at this transform, follows its forward axis with up to 0.01 of random
		// spread on each axis, and stops at Range on the Layer mask.
		if (Physics.Raycast(fwd, MeleeHitBoxDirection, out hit, Range, Layer.value)) { 
			Vector3 hitPoint = hit.point;	
			// Decals are turned so their up axis follows the surface normal, and they are parented
			// to the hit transform so they move with it.
			Quaternion hitPointRotation = Quaternion.FromToRotation(Vector3.up, hit.normal);

			if (hit.rigidbody)
				hit.rigidbody.AddForceAtPosition(MeleeForce * MeleeHitBoxDirection, hit.point);
							
			if (hit.transform.tag == "Untagged" || hit.transform.tag == "Metal" || hit.transform.tag == "Plastic" || hit.transform.tag == "Dirt") {
				GameObject untaggedClone = Instantiate(UntaggedDecal, hitPoint, hitPointRotation) as GameObject;
				hit.collider.SendMessageUpwards("ApplyDamage", DamageMelee, SendMessageOptions.DontRequireReceiver);
				untaggedClone.transform.parent = hit.transform;
			}
			
			if (hit.transform.tag == "Water") {
				GameObject waterClone = Instantiate(WaterDecal, hitPoint, hitPointRotation) as GameObject;
				hit.collider.SendMessageUpwards("ApplyDamage", DamageMelee, SendMessageOptions.DontRequireReceiver);
				waterClone.transform.parent = hit.transform;
			}
			
			if (hit.transform.tag == "Enemy") {
				GameObject enemyClone = Instantiate(EnemyDecal, hitPoint, hitPointRotation) as GameObject;
				hit.collider.SendMessageUpwards("ApplyDamage", DamageMelee, SendMessageOptions.DontRequireReceiver);
				enemyClone.transform.parent = hit.transform;
				// For enemies the same ray is cast again, and any rigidbody it finds gets a second
				// push of MeleeForce.
				if (Physics.Raycast(fwd, MeleeHitBoxDirection, out hit, Range, Layer.value)) { 
					if (hit.rigidbody)
						hit.rigidbody.AddForceAtPosition(MeleeForce * MeleeHitBoxDirection, hit.point);
				}
			}
			
			meleeModel.animation.Play(MeleeHitAnimation, PlayMode.StopAll);
			meleeModel.animation.CrossFade(MeleeHitAnimation);
			WeaponAudioSource.PlayOneShot(MeleeHitSound[Random.Range(0, MeleeHitSound.Length)], 1);
			KickBack();
		} else {
			meleeModel.animation.Play(MeleeMissAnimation, PlayMode.StopAll);
			meleeModel.animation.CrossFade(MeleeMissAnimation);
			WeaponAudioSource.PlayOneShot(MeleeMissSound[Random.Range(0, MeleeMissSound.Length)], 0.5f);
		}
	}
	
	public virtual void MeleeHeal() {
		
		Vector3 MeleeHealBoxDirection = transform.TransformDirection(Vector3.forward);
		
		RaycastHit hit;
		
		Vector3 fwd = transform.position;
		
		if (Physics.Raycast(fwd, MeleeHealBoxDirection, out hit, Range, Layer.value)) { 

			if (hit.transform.tag == "PlayerCar") {
				// Healing reuses the damage message path with HealMelee negated, so the receiver
				// gets a negative amount.
				hit.collider.SendMessageUpwards("PlayerCarApplyDamage", -HealMelee, SendMessageOptions.DontRequireReceiver);
				WeaponAudioSource.PlayOneShot(MeleeHealSound[Random.Range(0, MeleeHealSound.Length)], 0.5f);
			}
			
			if (hit.transform.tag == "PlayerPanel") {
				hit.collider.SendMessageUpwards("PlayerPanelApplyDamage", -HealMelee, SendMessageOptions.DontRequireReceiver);
				WeaponAudioSource.PlayOneShot(MeleeHealSound[Random.Range(0, MeleeHealSound.Length)], 0.5f);
			}
			
			// The heal animation plays whether or not the ray hits anything, while the heal sound
			// plays only on the two tags.
			meleeModel.animation.Play(MeleeHealAnimation, PlayMode.StopAll);
			meleeModel.animation.CrossFade(MeleeHealAnimation);
		} else {
			meleeModel.animation.Play(MeleeHealAnimation, PlayMode.StopAll);
			meleeModel.animation.CrossFade(MeleeHealAnimation);
		}
	}
	
	public virtual void KickBack() {
		// With KickCamUpside at -1, the X angle grows by 1 degree, and the Y angle shifts by a
		// random amount between -1 and 1 degree.
		KickCamRoot.localRotation = Quaternion.Euler(KickCamRoot.localRotation.eulerAngles - new Vector3(KickCamUpside, Random.Range(-KickCamSideways, KickCamSideways), 0));
	}
}
