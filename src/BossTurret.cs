/*
 * Turret that, once canShoot is set, turns toward the player inside distanceToActive. Inside
 * distanceToAttack it regularly checks line of sight. A clear line of sight starts a short burst
 * of bullets with small random spread. All of this pauses once the player's hit points reach zero.
 */
using UnityEngine;
[System.Serializable]
public class BossTurret : MonoBehaviour
{
    public bool canShoot = false;
	public float lookSpeed = 5f;
	public float distanceToActive = 25f;
	public float distanceToAttack = 10f;
	private GameObject Player;
    private GameObject Target;
	public float Damage = 5f;
	//How often to check if can shoot then start shooting
	public float checkRate = 3f;
	private float nextCheckTime = 0f;
	//Rate of fire
	public float fireRate = 0.1f;
	public float noiseFactor = 0.01f;
	private float nextFireTime = 0f;
	public Transform bulletSource;
	//Bullet that shooted from bulletSource
	public GameObject bullet;
	//Speed of bullet fired
	public int forceShoot = 100;
	public AudioSource enemyAudioSource;
	public AudioClip[] fireSound;
	//Start shooting timer for delay fire after aim
	private bool startShoot = false;
	/// <summary>
	/// Burst countdown in whole seconds; DefaultTimerShoot keeps the starting value used to reset
	/// it.
	/// </summary>
	private int TimerShoot = 2;
	private float TimerFloatShoot;
	private float DefaultTimerShoot;
    public LayerMask layerMask;
    void Start()
	{
		TimerFloatShoot = TimerShoot;
		DefaultTimerShoot = TimerShoot;

        Player = GameObject.FindWithTag("Player");
        Target = Player;
	}
	void Update()
	{
        if (canShoot)
        {
            float dist = Vector3.Distance(transform.position, Target.transform.position);
            if (dist < distanceToActive)
            {
                if (Player.GetComponent<HealthController>().HitPoints > 0)
                {
                    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Target.transform.position - transform.position), lookSpeed * Time.deltaTime);
                    if (dist < distanceToAttack)
                    {
                        // nextCheckTime becomes now plus checkRate, and this test adds checkRate
                        // again, so checks land about twice checkRate apart (6 s with the default
                        // of 3).
                        if (Time.time > nextCheckTime + checkRate)
                        {
                            nextCheckTime = Time.time;
                            CheckShoot();
                            nextCheckTime += checkRate;
                        }
                    }
                    if (startShoot)
                    {
                        // Truncating to int ends the burst once the float drops below 1, so a
                        // burst that starts at 2 lasts about one second.
                        TimerFloatShoot -= Time.deltaTime;
                        TimerShoot = (int)TimerFloatShoot;
                        if (TimerShoot <= 0)
						{
							startShoot = false;
						}
                    }
                    else
                    {
                        // Resetting while idle makes each burst start from the full count.
                        TimerFloatShoot = DefaultTimerShoot;
                    }
                    // The burst can keep counting between distanceToAttack and distanceToActive,
                    // but shots are only fired inside distanceToAttack.
                    if (startShoot && dist < distanceToAttack)
                    {
                        // The same timing pattern as the check puts shots about twice fireRate
                        // apart, with at most one per frame.
                        if (Time.time > nextFireTime + fireRate)
                        {
                            nextFireTime = Time.time;
                            Shoot();
                            nextFireTime += fireRate;
                        }
                    }
                }
            }
        }
	}
	public virtual void CheckShoot()
	{
		Vector3 dir = Target.transform.position - transform.position;
		RaycastHit hit;
		// Only the first hit on layerMask counts, so anything in front of the player that is not
		// tagged Player stops a burst from starting.
		if (Physics.Raycast(transform.position, dir, out hit, distanceToActive, layerMask))
		{
            if (hit.collider.gameObject.tag == "Player")
                startShoot = true;
		}
	}
	public virtual void Shoot()
	{
		// Each axis gets its own offset within ±noiseFactor; added to local forward and turned
		// into world space, it tilts the shot slightly.
		Vector3 randomRange = new Vector3(Random.Range(-noiseFactor, noiseFactor), Random.Range(-noiseFactor, noiseFactor), Random.Range(-noiseFactor, noiseFactor));
		//Direction where gun point and noisefactor
		Vector3 direction = bulletSource.TransformDirection (Vector3.forward + randomRange);
		//Instantiate bullet
		GameObject projectile = (GameObject)Instantiate (bullet, bulletSource.position, bulletSource.rotation);
		projectile.GetComponent<EnemyBullet>().Damage = Damage;
		if (projectile.rigidbody)
			//Force to shoot to that direction (forward + noisefactor)
			projectile.rigidbody.AddForce (direction * forceShoot , ForceMode.Impulse);
		enemyAudioSource.PlayOneShot (fireSound [Random.Range(0, fireSound.Length)], 0.25f);
	}
}
