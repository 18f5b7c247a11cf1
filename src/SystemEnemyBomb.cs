/*
 * Enemy that homes in on the player and blows itself up on contact. Start caches the tagged
 * player, spawner and progress objects, targets the player and switches gravity off. Update steers
 * toward the player only while it is within distanceToActive and the player's health is above
 * zero. Reaching distanceToMove zeroes its hit points and destroys it; damage from ApplyDamage can
 * do the same. OnDestroy then spawns the dead model and enemyBomb, adds 10 resource and lowers the
 * spawner's count.
 */
using UnityEngine;

public class SystemEnemyBomb : MonoBehaviour {

	public int HitPoints = 10;

	public float moveSpeed = 5f;
	public float lookSpeed = 5f;

	public float distanceToActive = 25f;
	public float distanceToMove = 1f;

	private GameObject EnemySpawner;
	
	private GameObject Player;
	private GameObject Target;
	
	public AudioSource enemyAudioSource;
	public AudioClip[] hitSound;
		
	public GameObject deadModel;
	
	public GameObject enemyBomb;
	
	private GameObject gameDataProgress;
	
	// Use this for initialization
	void Start () {
	
		Player = GameObject.FindWithTag("Player");
		EnemySpawner = GameObject.FindWithTag("EnemySpawner");
		gameDataProgress = GameObject.FindWithTag("GameDataProgress");
  		
  		Target = Player;
  		
	  	// Movement uses Translate, so gravity is off to keep the body from dropping while it
	  	// flies.
	  	rigidbody.useGravity = false;
  		
	}
	
	// Update is called once per frame
	void Update () {
		
		float distance = Vector3.Distance(transform.position, Target.transform.position);
		HealthController PlayerHealth = Player.GetComponent<HealthController>();
		
		if (distance < distanceToActive && PlayerHealth.HitPoints > 0) 
		{
			// Turns a fraction of the remaining angle each frame, e.g. 5 * 0.02 s = 0.1.
			transform.rotation = Quaternion.Slerp ( transform.rotation, Quaternion.LookRotation( Target.transform.position - transform.position ), 
				lookSpeed * Time.deltaTime
			);

			if ( distance > distanceToMove )
				transform.Translate( Vector3.forward * Time.deltaTime * moveSpeed );
				
			// Zeroing HitPoints first is what makes OnDestroy treat contact as a kill and spawn
			// enemyBomb.
			if ( distance <= distanceToMove )
			{
				HitPoints = 0;
				Destroy(gameObject, 0f);
			}
		}
	 
	}
	
	public virtual void ApplyDamage ( float Damage )
	{
  		// The cast truncates, e.g. 10 - 2.5 = 7.5 becomes 7.
  		HitPoints = (int)(HitPoints - Damage);
  		
  		enemyAudioSource.PlayOneShot(hitSound[Random.Range(0, hitSound.Length)], 0.5f );	
  	
  		if ( HitPoints <= 0 ) Destroy(gameObject, 0f);
	}
	
	void OnDestroy()
	{
	
  		if ( HitPoints <= 0 ) 
  		{
  			
  			Instantiate(deadModel, transform.position, transform.rotation);
  			
  			Instantiate(enemyBomb, transform.position, transform.rotation);
  			
  			gameDataProgress.GetComponent<ResourceController>().currentResource = gameDataProgress.GetComponent<ResourceController>().currentResource + 10;
  			
  			EnemySpawner.GetComponent<EnemyController>().curCount = EnemySpawner.GetComponent<EnemyController>().curCount - 1;
  		}
  	
	}
	
}
