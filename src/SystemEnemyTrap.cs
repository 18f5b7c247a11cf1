/*
 * Fixed trap that shoots at the player while enemyTrapTrigger reports the player inside it. Start
 * casts a ray straight down from bulletSource and stretches the tongue's Y scale to the distance
 * hit. Update fires only while the player's health is above zero, and at most once per timing
 * window. Taking damage sets a one-second delay during which shots are skipped, although the timer
 * still advances. Once hit points reach zero the trap is destroyed, and OnDestroy spawns its dead
 * model and adds 10 resource.
 */
using UnityEngine;

public class SystemEnemyTrap : MonoBehaviour {

	public int HitPoints = 25;

	private GameObject Player;
    public float Damage = 10f;
    public Transform tongue;
	public float fireRate = 1.0f;
	public float noiseFactor = 0.01f;
	private float nextFireTime = 0.0f;
	public Transform bulletSource;
	public GameObject bullet;
	public int forceShoot = 100;
	public AudioSource enemyAudioSource;
	public AudioClip[] fireSound;
	public AudioClip[] hitSound;
		
	public GameObject deadModel;
	public EnemyTrapTrigger enemyTrapTrigger;
	
	private GameObject gameDataProgress;
	
	public float maxDistance = 100;
    public LayerMask layerMask;
    private float dis;
			
	/// <summary>
	/// Set by ApplyDamage and cleared after currentDelay counts down from delay.
	/// </summary>
	bool canDelay = false;
	
	private float delay = 1f;
	
	private float currentDelay = 0f;

	// Use this for initialization
	void Start () {
	
		currentDelay = delay;
	
		Player = GameObject.FindWithTag("Player");
		gameDataProgress = GameObject.FindWithTag("GameDataProgress");
      
		RaycastHit hit = new RaycastHit();
      
        // The hit distance is rounded, e.g. 7.4 becomes 7; with no hit the full maxDistance is
        // used.
        if (Physics.Raycast (bulletSource.position, Vector3.down, out hit, maxDistance, layerMask))
            dis = Mathf.Round(hit.distance);
        else
            dis = maxDistance;
            
      
        tongue.localScale = new Vector3(tongue.localScale.x, dis, tongue.localScale.z);
      
	}
	
	// Update is called once per frame
	void Update () {
		
		// Counts down the post-hit delay, then resets it to delay for the next hit.
		if ( canDelay )
		{
			currentDelay -= Time.deltaTime;
		
			if ( currentDelay <= 0 )
			{
				canDelay = false;
				currentDelay = delay;
			}
		}
		
		
		if ( enemyTrapTrigger.inTrigger )
		{

		HealthController PlayerHealth = Player.GetComponent<HealthController>();
      	  
      		if ( PlayerHealth.HitPoints > 0 )
				if ( Time.time > nextFireTime + fireRate )
				{
					// With fireRate 1, a shot at t = 3 leaves nextFireTime at 4, so the next shot
					// needs Time.time above 5.
					nextFireTime = Time.time;
        	 
        			if ( !canDelay )
        				Shoot();
	
					nextFireTime += fireRate;
				}

		}
		
	}
	
    public virtual void Shoot () {
    	
		// Each axis gets its own random offset within plus or minus noiseFactor, added before
		// converting to world space.
		Vector3 noise = new Vector3(Random.Range(-noiseFactor, noiseFactor),Random.Range(-noiseFactor, noiseFactor),Random.Range(-noiseFactor, noiseFactor));
		
		Vector3 shootDirection = bulletSource.TransformDirection(Vector3.forward + noise);
     	 
     	GameObject spawnedBullet = (GameObject)Instantiate(bullet, bulletSource.position, bulletSource.rotation);
     	 
     	EnemyBullet SpawnedBulletScript = spawnedBullet.GetComponent<EnemyBullet>();
     	 
     	SpawnedBulletScript.Damage = Damage;
     	 
     	// Only a bullet with a rigidbody gets pushed; one without it is spawned but not moved.
     	if (spawnedBullet.rigidbody)
       	   spawnedBullet.rigidbody.AddForce( shootDirection * forceShoot, ForceMode.Impulse );
       	   
       	enemyAudioSource.PlayOneShot(fireSound[Random.Range(0, fireSound.Length)], 0.25f );	
  	 
	}
	
	public virtual void ApplyDamage ( float Damage )
	{
  		HitPoints = (int)(HitPoints - Damage);
  		
  		// Starts the window in which Update skips shooting.
  		canDelay = true;
  		
  		enemyAudioSource.PlayOneShot(hitSound[Random.Range(0, hitSound.Length)], 0.5f );	
  	
  		if ( HitPoints <= 0 ) Destroy(gameObject, 0f);
	}
	
	void OnDestroy()
	{
	
  		if ( HitPoints <= 0 ) 
  		{
  			
  			Instantiate(deadModel, transform.position, transform.rotation);
  			
  			gameDataProgress.GetComponent<ResourceController>().currentResource = gameDataProgress.GetComponent<ResourceController>().currentResource + 10;
  		}
  	
	}
	
}
