/*
 * Boss body that turns to face the living player and lets its turret fire three seconds after
 * starting. It takes damage only once every weak point is gone. When destroyed with no hit points
 * left, it leaves a dead model, stops the turret and turns the EnemySpawner's event off.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class BossEnemy : MonoBehaviour
{
    private bool canApplyDamage;
	public GameObject[] weakPoint;
	public int HitPoints = 50;
	public float lookSpeed = 5f;
	private GameObject Player;
    private GameObject Target;
	public AudioSource enemyAudioSource;
	public AudioClip[] hitSound;
	public GameObject deadModel;
    public BossTurret bossTurret;
	private GameObject enemySpawner;
    private GameObject objectiveSpawner;
    IEnumerator Start()
    {
        Player = GameObject.FindWithTag("Player");
        enemySpawner = GameObject.FindWithTag("EnemySpawner");
        objectiveSpawner = GameObject.FindWithTag("ObjectiveSpawner");
        Target = Player;
        yield return new WaitForSeconds(3f);
        bossTurret.canShoot = true;
    }
    void Update()
	{
        if (Player.GetComponent<HealthController>().HitPoints > 0)
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Target.transform.position - transform.position), lookSpeed * Time.deltaTime);
	}
	public virtual void ApplyDamage(float Damage)
	{
        // canApplyDamage ends true only if every entry is null, which includes destroyed weak
        // points; the first live weak point sets it false and stops the loop. With an empty array
        // the flag keeps its previous value, which starts as false.
        foreach (GameObject weakpoint in weakPoint)
        {
            canApplyDamage = true;
            if (weakpoint == null)
            {
                continue;
            }

            canApplyDamage = false;
            break;
        }

        if (canApplyDamage)
		    HitPoints = (int)(HitPoints - Damage);
		enemyAudioSource.PlayOneShot(hitSound[Random.Range(0, hitSound.Length)], 0.5f);
		if (HitPoints <= 0)
			Destroy(gameObject);
	}
    void OnDestroy()
    {
        // The hit-point check stops removal for any other reason from spawning the dead model or
        // ending the event.
        if (HitPoints <= 0)
        {
            Instantiate(deadModel, transform.position, transform.rotation);
            bossTurret.canShoot = false;
            enemySpawner.GetComponent<EventController>().EventOff();
        }
    }
}
