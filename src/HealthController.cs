/*
 * Holds the player's hit points and turns them into HUD feedback. Update picks one of eleven
 * HPTextures and a tint (white, then a pulsing yellow, then a faster red) and eases the vignette
 * back toward rest each frame. Damage arrives through PlayerApplyDamage or through landing impacts
 * in OnControllerColliderHit, which choose a pain effect by impact speed. Each pain effect spikes
 * the vignette and jolts HeadKick. Both paths share nextHitTime to throttle feedback. PlayerDead
 * stops damage, freezes look and movement, and hands input to the pause menu.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class HealthController : MonoBehaviour
{
	public bool canApplyDamage = true;
	public int HitPoints = 100;
	public int HitPointsLimit = 100;
	public Transform HeadKick;
	public AudioSource DamageAudioSource;
	public AudioClip[] DamageAudioClip;
	public AudioClip HeavyDamageAudioClip;
	public AudioClip LowHealthAudioClip;
	public Texture[] HPTextures;
	public Material HPMaterial;
	private bool low_health;
	private Color color;
	private float duration = 1;
	private float red = 1;
	private float green = 1;
	private float blue = 1;
	private float alpha = 0.1f;
	public Vignetting VignettingComponent;
	public GlitchAnalog GlitchAnalogComponent;
	public GlitchDigital GlitchDigitalComponent;
	private GameObject player;
	private GameObject player_camera;
	public CharacterController player_controller;
	public PlayerMouseLook player_mouselook;
	public PlayerDynamics player_dynamics;
	private float playerDynFSpeed;
	private float playerDynSSpeed;
	private float playerDynBSpeed;
	private float hitRate = 0.25f;
	private float nextHitTime;
	private GameObject[] storePoint;
	private GameObject[] arsenalPoint;
	private GameObject[] messagePoint;
	private GameObject scoreBoard;
	public virtual void  Awake ()
	{}
	public virtual void  Start ()
	{
		player = GameObject.FindWithTag("Player");
		player_camera = GameObject.FindWithTag("MainCamera");
		HPMaterial.color = new Color(1, 1, 1, 0.1f);
		// Caches the base speeds so PlayerTripped can halve them and later restore the exact
		// originals.
		playerDynFSpeed = player_dynamics.player_forward_speed; 
		playerDynSSpeed = player_dynamics.player_sideways_speed;
		playerDynBSpeed = player_dynamics.player_backwards_speed;
	}
	public virtual void  Update ()
	{
		if (HitPoints > HitPointsLimit)
			HitPoints = HitPointsLimit;
		// After the clamp this branch runs every frame, resetting to full-health white with alpha
		// 0.1. The following ifs cascade, so the lowest threshold passed wins. With limit 100 and
		// 25 HP, the 30% branch applies (texture 3, yellow, pulsing) but the 20% branch does not.
		if (HitPoints <= HitPointsLimit * 100 / 100)
		{
			HPMaterial.mainTexture = HPTextures[10];
			low_health = false;
			red = 1;
			green = 1;
			blue = 1;
			alpha = 0.1f;
		}
		// Multiplying before dividing keeps integer precision: 100 * 90 / 100 = 90.
		if (HitPoints <= HitPointsLimit * 90 / 100)
			HPMaterial.mainTexture = HPTextures[9];
		if (HitPoints <= HitPointsLimit * 80 / 100)
			HPMaterial.mainTexture = HPTextures[8];
		if (HitPoints <= HitPointsLimit * 70 / 100)
			HPMaterial.mainTexture = HPTextures[7];
		if (HitPoints <= HitPointsLimit * 60 / 100)
			HPMaterial.mainTexture = HPTextures[6];
		if (HitPoints <= HitPointsLimit * 50 / 100)
			HPMaterial.mainTexture = HPTextures[5];
		if (HitPoints <= HitPointsLimit * 40 / 100)
			HPMaterial.mainTexture = HPTextures[4];
		if (HitPoints <= HitPointsLimit * 30 / 100)
		{
			HPMaterial.mainTexture = HPTextures[3];
			low_health = true;
			duration = 0.5f;
			red = 1;
			green = 1;
			blue = 0;
		}
		if (HitPoints <= HitPointsLimit * 20 / 100)
			HPMaterial.mainTexture = HPTextures[2];
		if (HitPoints <= HitPointsLimit * 10 / 100)
		{
			HPMaterial.mainTexture = HPTextures[1];
			duration = 0.1f;
			red = 1;
			green = 0;
			blue = 0;
		}
		if (HitPoints <= 0)
			HPMaterial.mainTexture = HPTextures[0];
		if (low_health)
		{
			// PingPong runs 0 to duration and back, so dividing gives alpha 0 to 1. At duration
			// 0.5 one fade-in and fade-out takes one second.
			alpha = Mathf.PingPong(Time.time, duration) / duration;
			HPMaterial.color = new Color(red, green, blue, alpha);
		}
		else
			HPMaterial.color = new Color(red, green, blue, alpha);
		// Lerping by deltaTime each frame lets the spikes set by the pain methods decay smoothly
		// back to 2.5 and 1.
		VignettingComponent.intensity = Mathf.Lerp(VignettingComponent.intensity, 2.5f, Time.deltaTime);
		VignettingComponent.chromaticAberration = Mathf.Lerp(VignettingComponent.chromaticAberration, 1, Time.deltaTime);
	}
	public virtual void  PlayerApplyDamage ( float Damage  )
	{
		if (canApplyDamage)
		{
			// Damage is always subtracted, even when the pain feedback below is throttled. The
			// cast truncates, so 100 - 2.7 leaves 97.
			HitPoints = (int)(HitPoints - Damage);
			// nextHitTime ends at now + hitRate, and the test adds hitRate again, so pain feedback
			// fires at most once per 0.5 s.
			if (Time.time > nextHitTime + hitRate)
			{
				nextHitTime = Time.time;
				PlayerPain();
				nextHitTime = nextHitTime + hitRate;
			}
			if (HitPoints <= 0)
				PlayerDead();
		}
	}
	public virtual void  PlayerPain ()
	{
		VignettingComponent.intensity = 5;
		VignettingComponent.chromaticAberration = 25;
		// The int overload of Random.Range excludes its maximum, so the jolt is -5 to 4 degrees
		// per axis.
		HeadKick.transform.localRotation = Quaternion.Euler(HeadKick.transform.localRotation.eulerAngles - new Vector3(Random.Range(- 5, 5), Random.Range(- 5, 5), 0));
		if (HitPoints <= 10)
			DamageAudioSource.PlayOneShot(LowHealthAudioClip, 0.5f);
	}
	public virtual void  PlayerSmallPain ()
	{
		VignettingComponent.intensity = 5;
		// Random.Range(-1, 1) yields only -1 or 0.
		HeadKick.transform.localRotation = Quaternion.Euler(HeadKick.transform.localRotation.eulerAngles - new Vector3(- 1, Random.Range(- 1, 1), 0));
		if (HitPoints <= 10)
			DamageAudioSource.PlayOneShot(LowHealthAudioClip, 0.5f);
	}
	public virtual void  PlayerHeavyPain()
	{
		DamageAudioSource.PlayOneShot(HeavyDamageAudioClip, 1f);
		VignettingComponent.intensity = 7.5f;
		VignettingComponent.chromaticAberration = 50;
		HeadKick.transform.localRotation = Quaternion.Euler(HeadKick.transform.localRotation.eulerAngles - new Vector3(- 10, Random.Range(- 10, 10), 0));
		if (HitPoints <= 10)
			DamageAudioSource.PlayOneShot(LowHealthAudioClip, 0.5f);
	}
	public virtual void  PlayerOverPain()
	{
		DamageAudioSource.PlayOneShot(HeavyDamageAudioClip, 1f);
		VignettingComponent.intensity = 7.5f;
		VignettingComponent.chromaticAberration = 50;
	}
	public virtual void  PlayerDeadPain()
	{
		VignettingComponent.intensity = 7.5f;
		VignettingComponent.chromaticAberration = 50;
	}
	public virtual IEnumerator PlayerTripped()
	{
		// Sitting is checked at both ends so crouch speeds are neither halved nor overwritten with
		// standing speeds.
		if (!player_dynamics.Sit)
		{
			player_dynamics.player_forward_speed = playerDynFSpeed / 2; 
			player_dynamics.player_sideways_speed = playerDynSSpeed / 2;
			player_dynamics.player_backwards_speed = playerDynBSpeed / 2;
		}
		yield return new WaitForSeconds(1);
		if (!player_dynamics.Sit)
		{
			player_dynamics.player_forward_speed = playerDynFSpeed;
			player_dynamics.player_sideways_speed = playerDynSSpeed;
			player_dynamics.player_backwards_speed = playerDynBSpeed;
		}
	}
	/// <summary>
	/// Started after a heavy landing leaves 5 HP. Each 5-second step adds 5 if HP is still at that
	/// step's expected level, climbing from 5 to 25 over 20 s. A step whose lower bound is not met
	/// is skipped, and none raises HP to 25 or beyond.
	/// </summary>
	public virtual IEnumerator  PlayerRecovery()
	{
		yield return new WaitForSeconds(5);
		if (HitPoints >= 5 && HitPoints < 25)
			HitPoints += 5;
		yield return new WaitForSeconds(5);
		if (HitPoints >= 10 && HitPoints < 25)
			HitPoints += 5;
		yield return new WaitForSeconds(5);
		if (HitPoints >= 15 && HitPoints < 25)
			HitPoints += 5;
		yield return new WaitForSeconds(5);
		if (HitPoints >= 20 && HitPoints < 25)
			HitPoints += 5;
	}
	public virtual void  PlayerDead ()
	{
		canApplyDamage = false;
		// SystemKojimaMessage hands control back every frame while its input is on.
		player.GetComponent<SystemKojimaMessage>().canInput = false;
		player_mouselook.canControl = false;
		player_dynamics.canControl = false;
		player.GetComponent<MenuPause>().canInput = true;
		player.GetComponent<MenuPause>().canSBDelay = true;
	}
	public virtual void  OnControllerColliderHit ( ControllerColliderHit hit  )
	{
		// Reacts only while airborne, once the fall timer has passed its maximum, and outside the
		// shared 0.5 s throttle window.
		if (canApplyDamage && !player_controller.isGrounded && !(player_dynamics.TimerFall <= player_dynamics.TimerFallMax) && Time.time > nextHitTime + hitRate)
		{
			nextHitTime = Time.time;
			// Speed bands: 10–15 trips without damage; 15–20 costs 5 HP, or kills below 10; 20–30
			// drops HP to 5 with recovery, or kills below 50; 30 and up always kills.
			if (player_controller.velocity.magnitude >= 10 && player_controller.velocity.magnitude < 15)
			{
				PlayerSmallPain();
				StartCoroutine(PlayerTripped());
			}
			if (player_controller.velocity.magnitude >= 15 && player_controller.velocity.magnitude < 20)
			{
				if (HitPoints < 10)
				{
					HitPoints = 0;
					PlayerOverPain();
					PlayerDead();
				}
				// Runs after the branch above, so a player just set to 0 cannot also take this
				// path.
				if (HitPoints >= 10)
				{
					HitPoints -= 5;
					PlayerPain();
					StartCoroutine(PlayerTripped());
				}
			}
			if (player_controller.velocity.magnitude >= 20 && player_controller.velocity.magnitude < 30)
			{
				if (HitPoints < 50)
				{
					HitPoints = 0;
					PlayerOverPain();
					PlayerDead();
				}
				if (HitPoints >= 50)
				{
					HitPoints = 5;
					PlayerHeavyPain();
					StartCoroutine(PlayerTripped());
					StartCoroutine(PlayerRecovery());
				}
			}
			if (player_controller.velocity.magnitude >= 30)
			{
				HitPoints = 0;
				PlayerOverPain();
				PlayerDead();
			}
			// Runs even for impacts under 10, so any qualifying landing restarts the throttle
			// window.
			nextHitTime = nextHitTime + hitRate;
		}
	}
}
