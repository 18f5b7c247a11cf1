/*
 * Drives a stationary enemy that turns toward the object tagged Player once it is within
 * distanceToActive. When the player is within distanceToAttack, it checks line of sight by raycast
 * every checkRate seconds and then fires bursts of physics bullets. ApplyDamage lowers HitPoints
 * and sets a one-second hold that blocks Shoot. On death, OnDestroy spawns deadModel and adds to
 * the ResourceController on the GameDataProgress object. Start must run before Update, because
 * Player and Target are found there.
 */
using UnityEngine;

[System.Serializable]
public class SystemEnemyTurret : MonoBehaviour {
	
	public int HitPoints = 10;
	public float lookSpeed = 5.0f;
	public float distanceToActive = 25.0f;
	public float distanceToAttack = 10.0f;
	private GameObject Player = null;
	private GameObject Target;
	public float Damage = 5.0f;
	public float checkRate = 3.0f;
	private float nextCheckTime = 0.0f;
	public float fireRate = 0.1f;
	public float noiseFactor= 0.01f;
	private float nextFireTime = 0.0f;
	public Transform bulletSource = null;  
	public GameObject bullet = null;
	public int forceShoot = 100;
	public AudioSource enemyAudioSource = null;
	public AudioClip[] fireSound;
	public AudioClip[] hitSound;
	public GameObject deadModel = null;
	bool startShoot = false;
	/// <summary>
	/// Burst length in whole seconds. Update overwrites it each frame while firing, so
	/// DefaultTimerShoot keeps the value used to restart the countdown.
	/// </summary>
	int TimerShoot = 2;
	float TimerFloatShoot = 0;
	float DefaultTimerShoot = 0;
	public LayerMask layerMask;
	GameObject gameDataProgress;
	bool canDelay = false;
	float delay = 1.0f;
	float currentDelay;
	
	public virtual void Start() {	
		currentDelay = delay;
		TimerFloatShoot = TimerShoot;
		DefaultTimerShoot = TimerShoot;
		Player = GameObject.FindGameObjectWithTag("Player");
		gameDataProgress = GameObject.FindGameObjectWithTag("GameDataProgress");
		Target = Player;
	}

	public virtual void Update () {
		
		// A hit sets canDelay, and for the next delay seconds Shoot is skipped, though the fire
		// timer still advances.
		if (canDelay) {
			currentDelay -= Time.deltaTime;
			if (currentDelay <= 0) {
				canDelay = false;
				currentDelay = delay;
			}
		}
		
		float distanceToPlayer = Vector3.Distance(transform.position, Target.transform.position);
		
		if (distanceToPlayer < distanceToActive && Player.GetComponent<HealthController>().HitPoints > 0) {
			
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Target.transform.position - transform.position), lookSpeed * Time.deltaTime);
			
			// Resetting nextCheckTime from the current time means a line-of-sight check runs at
			// most once per checkRate seconds, which is 3 by default.
			if (distanceToPlayer < distanceToAttack && Time.time > nextCheckTime){
				
				nextCheckTime = Time.time;
				CheckShoot();
				nextCheckTime += checkRate;
			}
			
			// TimerFloatShoot counts down from 2 and is truncated to an int, so the burst ends
			// once it drops below 1, about one second after starting; at a fireRate of 0.1 that is
			// roughly ten shots.
			if (startShoot) {			
				TimerFloatShoot -= Time.deltaTime;
				TimerShoot = (int) TimerFloatShoot;
				if (TimerShoot <= 0)
					startShoot = false;
			} else 
				TimerFloatShoot = DefaultTimerShoot;
			
			if (startShoot && distanceToPlayer < distanceToAttack && Time.time > nextFireTime) {
				nextFireTime = Time.time;
				if (!canDelay)
					Shoot();
				nextFireTime += fireRate;
			}
		}
	}
	
	public virtual void CheckShoot() { 
		
		Vector3 shootBoxDirection = Target.transform.position - transform.position;
		
		RaycastHit hit;
		
		// The ray reaches distanceToActive and only counts when the first collider found on
		// layerMask is tagged Player, so anything else on those layers in between prevents firing.
		if (Physics.Raycast(transform.position, shootBoxDirection, out hit, distanceToActive, layerMask))
			if (hit.collider.gameObject.tag == "Player")
				startShoot = true;
	}
	
	public virtual void Shoot () { 
		
		// The random offset is added in local space before TransformDirection, so the spread stays
		// relative to where bulletSource points.
		Vector3 shootBoxNoise = new Vector3(Random.Range(-noiseFactor, noiseFactor), Random.Range(-noiseFactor,noiseFactor), Random.Range(-noiseFactor, noiseFactor));
		Vector3 shootBoxDirection = bulletSource.TransformDirection(Vector3.forward + shootBoxNoise);
		
		GameObject bulletClone = (GameObject) Instantiate(bullet, bulletSource.position, bulletSource.rotation);
		bulletClone.GetComponent<EnemyBullet>().Damage = Damage;
		
		if (bulletClone.rigidbody)
			bulletClone.rigidbody.AddForce(shootBoxDirection * forceShoot, ForceMode.Impulse);
		
		enemyAudioSource.PlayOneShot(fireSound[Random.Range(0, fireSound.Length)], 0.25f);
	}
	
	public virtual void ApplyDamage(float Damage) {
		
		// The int cast truncates: 10 HitPoints minus 2.5 damage leaves 7.
		HitPoints = (int) (HitPoints - Damage);
		canDelay = true;
		enemyAudioSource.PlayOneShot(hitSound[Random.Range(0, hitSound.Length)], 0.5f);
		
		if (HitPoints <= 0) {
			Destroy(this.gameObject);
		}
	}
	
	public virtual void OnDestroy() {
		if (HitPoints <= 0) {
			Instantiate(deadModel, transform.position, transform.rotation);
			gameDataProgress.GetComponent<ResourceController>().currentResource += 10;
		}
	}
}
