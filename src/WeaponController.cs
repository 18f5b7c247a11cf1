/*
 * Switches among four weapon slots from the ChangeWeapon axis and SelectWeapon0–3 buttons,
 * debounced by changeRate, and routes every switch through DrawWeapon. DrawWeapon starts hide
 * coroutines for the other slots and a hold coroutine for the chosen one, each waiting changeRate,
 * so the old model vanishes as the new one finishes drawing. Each SystemWeapon's Selected flag is
 * the shared state: hides clear it at once, holds set it only after the delay. Every switch also
 * flashes the selector.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WeaponController : MonoBehaviour
{
	/// <summary>
	/// Copied to the aim and all four weapon systems each frame; false or a zero timeScale disables
	/// them all.
	/// </summary>
	public bool canInput = true;
	
	public bool weapon0Has = true;
	public bool weapon0RakeHas;
	public bool weapon1Has;
	public bool weapon2Has;
	public bool weapon3Has;
	
	public WeaponAim weaponAim;
	public SystemWeapon0 systemWeapon0;
	public SystemWeapon1 systemWeapon1;
	public SystemWeapon2 systemWeapon2;
	public SystemWeapon3 systemWeapon3;
	
	/// <summary>
	/// Set only by SetWeapon0Rake or SetWeapon0Fist, so one of them must run before slot 0 is drawn
	/// or hidden.
	/// </summary>
	private GameObject weapon0Model;
	public GameObject weapon0FistModel;
	public GameObject weapon0RakeModel;
	public GameObject weapon1Model;
	public GameObject weapon2Model;
	public GameObject weapon3Model;
	
	public string DrawAnimation = "Draw";
	public string UnDrawAnimation = "UnDraw";
	
	public AudioSource weaponAudioSource;
	
	public AudioClip[] weaponHideSound;
	public AudioClip[] weapon0HoldSound;
	public AudioClip[] weapon1HoldSound;
	public AudioClip[] weapon2HoldSound;
	public AudioClip[] weapon3HoldSound;
	
	/// <summary>
	/// NextWeapon and PrevWeapon cycle it over 0–5, but only 0–3 map to weapons; 4 and 5 only light
	/// selector materials.
	/// </summary>
	public int weapon_id;
	
	/// <summary>
	/// One delay for the switch debounce, the selector display and every hide, hold and swap wait.
	/// </summary>
	private float changeRate = 0.25f;
	private float nextChangeTime;
	
	public GameObject selector;
	
	public Material wpn0Mat;
	public Material wpn1Mat;
	public Material wpn2Mat;
	public Material wpn3Mat;
	public Material wpn4Mat;
	public Material wpn5Mat;
	
	public void Start ()
	{
		// Assigns weapon0Model before DrawWeapon can start HoldWeapon0 on it.
		Weapon0RakeCheck();
		DrawWeapon();
	}
	
	public void Update ()
	{
		if(Time.timeScale != 0 && canInput)
		{
			weaponAim.canInput = true;
			systemWeapon0.canInput = true;
			systemWeapon1.canInput = true;
			systemWeapon2.canInput = true;
			systemWeapon3.canInput = true;
			
			// A switch at t = 10 leaves nextChangeTime at 10.25, so the next is accepted only
			// after t = 10.5, a 0.5 s gap. A negative axis goes to the next slot, a positive one
			// to the previous.
			if (Time.timeScale != 0 && Input.GetAxis("ChangeWeapon") < 0 && Time.time > nextChangeTime + changeRate)
			{
				nextChangeTime = Time.time;
				
				NextWeapon();
				
				nextChangeTime += changeRate;
			}
			
			if (Time.timeScale != 0 && Input.GetAxis("ChangeWeapon") > 0 && Time.time > nextChangeTime + changeRate)
			{
				nextChangeTime = Time.time;
				
				PrevWeapon();
				
				nextChangeTime += changeRate;
			}
			
			// Direct selection is ignored for an unowned or already selected slot and shares the
			// same debounce.
			if(Time.timeScale != 0 && Input.GetButtonDown("SelectWeapon0") && weapon0Has && !systemWeapon0.Selected && Time.time > nextChangeTime + changeRate)
			{
				nextChangeTime = Time.time;
				
				weapon_id = 0;
				
				DrawWeapon();
				
				nextChangeTime += changeRate;
			}
			if(Time.timeScale != 0 && Input.GetButtonDown("SelectWeapon1") && weapon1Has && !systemWeapon1.Selected && Time.time > nextChangeTime + changeRate)
			{
				nextChangeTime = Time.time;
				
				weapon_id = 1;
				
				DrawWeapon();
				
				nextChangeTime += changeRate;
			}
			if(Time.timeScale != 0 && Input.GetButtonDown("SelectWeapon2") && weapon2Has && !systemWeapon2.Selected && Time.time > nextChangeTime + changeRate)
			{
				nextChangeTime = Time.time;
				
				weapon_id = 2;
				
				DrawWeapon();
				
				nextChangeTime += changeRate;
			}
			if(Time.timeScale != 0 && Input.GetButtonDown("SelectWeapon3") && weapon3Has && !systemWeapon3.Selected && Time.time > nextChangeTime + changeRate)
			{
				nextChangeTime = Time.time;
				
				weapon_id = 3;
				
				DrawWeapon();
				
				nextChangeTime += changeRate;
			}
		}
		else
		{
			weaponAim.canInput = false;
			systemWeapon0.canInput = false;
			systemWeapon1.canInput = false;
			systemWeapon2.canInput = false;
			systemWeapon3.canInput = false;
		}
	}
	
	public void NextWeapon ()
	{
		// Wraps 5 to 0 without skipping unowned slots; landing on one keeps the current weapon out
		// and only shows the selector.
		if(weapon_id == 5)weapon_id = 0;
		else weapon_id ++;
		
		DrawWeapon();
	}
	
	public void PrevWeapon ()
	{
		if(weapon_id == 0)weapon_id = 5;
		else weapon_id --;
		
		DrawWeapon();
	}
	
	public void DrawWeapon ()
	{
		// Acts only for ids 0–3 on an owned, unselected slot; each hide returns at once if its
		// slot is not selected.
		if(weapon_id == 0 && weapon0Has && !systemWeapon0.Selected)
		{
			StartCoroutine (HideWeapon1());
			StartCoroutine (HideWeapon2());
			StartCoroutine (HideWeapon3());
			
			StartCoroutine (HoldWeapon0());
		}
		else if(weapon_id == 1 && weapon1Has && !systemWeapon1.Selected)
		{
			StartCoroutine (HideWeapon0());
			StartCoroutine (HideWeapon2());
			StartCoroutine (HideWeapon3());
			
			StartCoroutine (HoldWeapon1());
		}
		else if(weapon_id == 2 && weapon2Has && !systemWeapon2.Selected)
		{
			StartCoroutine (HideWeapon0());
			StartCoroutine (HideWeapon1());
			StartCoroutine (HideWeapon3());
			
			StartCoroutine (HoldWeapon2());
		}
		else if(weapon_id == 3 && weapon3Has && !systemWeapon3.Selected)
		{
			StartCoroutine (HideWeapon0());
			StartCoroutine (HideWeapon1());
			StartCoroutine (HideWeapon2());
			
			StartCoroutine (HoldWeapon3());
		}
		
		// Runs on every call, even when no branch above matched.
		StartCoroutine (ShowSelector());
	}
	
	public IEnumerator ShowSelector ()
	{
		UpdSelector();
		selector.SetActive(true);
		
		// Hides the selector changeRate later; input switches come at least 0.5 s apart.
		yield return new WaitForSeconds (changeRate);
		
		selector.SetActive(false);
	}
	
	public void UpdSelector ()
	{
		// All slots start dim at alpha 0.01; the current id then gets 0.1, so weapon_id 2 lights
		// only wpn2Mat.
		wpn0Mat.color = new Color(1, 1, 1, 0.01f);
		wpn1Mat.color = new Color(1, 1, 1, 0.01f);
		wpn2Mat.color = new Color(1, 1, 1, 0.01f);
		wpn3Mat.color = new Color(1, 1, 1, 0.01f);
		
		if(weapon_id == 0)wpn0Mat.color = new Color(1, 1, 1, 0.1f);
		else wpn0Mat.color = new Color(1, 1, 1, 0.01f);
		
		if(weapon_id == 1)wpn1Mat.color = new Color(1, 1, 1, 0.1f);
		else wpn1Mat.color = new Color(1, 1, 1, 0.01f);
		
		if(weapon_id == 2)wpn2Mat.color = new Color(1, 1, 1, 0.1f);
		else wpn2Mat.color = new Color(1, 1, 1, 0.01f);
		
		if(weapon_id == 3)wpn3Mat.color = new Color(1, 1, 1, 0.1f);
		else wpn3Mat.color = new Color(1, 1, 1, 0.01f);
		
		if(weapon_id == 4)wpn4Mat.color = new Color(1, 1, 1, 0.1f);
		else wpn4Mat.color = new Color(1, 1, 1, 0.01f);
		
		if(weapon_id == 5)wpn5Mat.color = new Color(1, 1, 1, 0.1f);
		else wpn5Mat.color = new Color(1, 1, 1, 0.01f);
	}
	
	public void Weapon0RakeCheck ()
	{
		// Chooses slot 0's model and melee mode from weapon0RakeHas.
		if(weapon0RakeHas)SetWeapon0Rake();
		else SetWeapon0Fist();
	}
	
	public void SetWeapon0Rake ()
	{
		// Keeps slot 0's flag, model and melee mode in step.
		weapon0RakeHas = true;
		weapon0Model = weapon0RakeModel;
		systemWeapon0.SetMeleeRake();
	}
	
	public void SetWeapon0Fist ()
	{
		weapon0RakeHas = false;
		weapon0Model = weapon0FistModel;
		systemWeapon0.SetMeleeFist();
	}
	
	public IEnumerator GetWeapon0Rake ()
	{
		// Hides the old slot 0 model only if slot 0 is selected.
		StartCoroutine (HideWeapon0());
		
		yield return new WaitForSeconds (changeRate);
		
		SetWeapon0Rake();
		// HoldWeapon0 sets Selected only after its delay, so the DrawWeapon below still sees slot
		// 0 unselected, hides the other slots and starts HoldWeapon0 again.
		StartCoroutine (HoldWeapon0());
		
		weapon_id = 0;
		DrawWeapon();
	}
	
	public IEnumerator GetWeapon0Fist ()
	{
		// Same sequence as GetWeapon0Rake, ending on the fist model.
		StartCoroutine (HideWeapon0());
		
		yield return new WaitForSeconds (changeRate);
		
		SetWeapon0Fist();
		StartCoroutine (HoldWeapon0());
		
		weapon_id = 0;
		DrawWeapon();
	}
	
	public IEnumerator HideWeapon0 ()
	{
		// Does nothing unless slot 0 is selected, which lets DrawWeapon call it for every unchosen
		// slot.
		if(systemWeapon0.Selected)
		{
			// Cleared before the delay, so the slot counts as unselected during its undraw.
			systemWeapon0.Selected = false;
			
			weapon0Model.animation.Play(UnDrawAnimation, PlayMode.StopAll);
            weapon0Model.animation.CrossFade(UnDrawAnimation);
			
			// The int overload of Random.Range excludes its maximum, so the index stays in bounds
			// when weaponHideSound holds at least one clip.
			weaponAudioSource.PlayOneShot (weaponHideSound[Random.Range(0, weaponHideSound.Length)], 0.25f);
			
			yield return new WaitForSeconds (changeRate);
			
			// Deactivated after changeRate, as a parallel hold finishes its draw.
			weapon0Model.SetActive(false);
		}
	}
	
	public IEnumerator HideWeapon1 ()
	{
		if(systemWeapon1.Selected)
		{
			systemWeapon1.Selected = false;
			
			weapon1Model.animation.Play(UnDrawAnimation, PlayMode.StopAll);
            weapon1Model.animation.CrossFade(UnDrawAnimation);
			
			weaponAudioSource.PlayOneShot (weaponHideSound[Random.Range(0, weaponHideSound.Length)], 0.25f);
			
			yield return new WaitForSeconds (changeRate);
			
			weapon1Model.SetActive(false);
		}
	}
	
	public IEnumerator HideWeapon2 ()
	{
		if(systemWeapon2.Selected)
		{
			systemWeapon2.Selected = false;
			
			weapon2Model.animation.Play(UnDrawAnimation, PlayMode.StopAll);
            weapon2Model.animation.CrossFade(UnDrawAnimation);
			
			weaponAudioSource.PlayOneShot (weaponHideSound[Random.Range(0, weaponHideSound.Length)], 0.25f);
			
			yield return new WaitForSeconds (changeRate);
			
			weapon2Model.SetActive(false);
		}
	}
	
	public IEnumerator HideWeapon3 ()
	{
		if(systemWeapon3.Selected)
		{
			systemWeapon3.Selected = false;
			
			weapon3Model.animation.Play(UnDrawAnimation, PlayMode.StopAll);
            weapon3Model.animation.CrossFade(UnDrawAnimation);
			
			weaponAudioSource.PlayOneShot (weaponHideSound[Random.Range(0, weaponHideSound.Length)], 0.25f);
			
			yield return new WaitForSeconds (changeRate);
			
			weapon3Model.SetActive(false);
		}
	}
	
	public IEnumerator HoldWeapon0 ()
	{
		// Checks ownership only; the Selected test is left to DrawWeapon.
		if(weapon0Has)
		{
			weapon0Model.SetActive(true);
			
			weapon0Model.animation.Play(DrawAnimation, PlayMode.StopAll);
            weapon0Model.animation.CrossFade(DrawAnimation);
			
			weaponAudioSource.PlayOneShot (weapon0HoldSound[Random.Range(0, weapon0HoldSound.Length)], 0.25f);
			
			yield return new WaitForSeconds (changeRate);
			
			// Set after changeRate, marking slot 0 as fully drawn rather than still drawing.
			systemWeapon0.Selected = true;
		}
	}
	
	public IEnumerator HoldWeapon1 ()
	{
		if(weapon1Has)
		{
			weapon1Model.SetActive(true);
			
			weapon1Model.animation.Play(DrawAnimation, PlayMode.StopAll);
            weapon1Model.animation.CrossFade(DrawAnimation);
			
			weaponAudioSource.PlayOneShot (weapon1HoldSound[Random.Range(0, weapon1HoldSound.Length)], 0.25f);
			
			yield return new WaitForSeconds (changeRate);
			
			systemWeapon1.Selected = true;
		}
	}
	
	public IEnumerator HoldWeapon2 ()
	{
		if(weapon2Has)
		{
			weapon2Model.SetActive(true);
			
			weapon2Model.animation.Play(DrawAnimation, PlayMode.StopAll);
            weapon2Model.animation.CrossFade(DrawAnimation);
			
			weaponAudioSource.PlayOneShot (weapon2HoldSound[Random.Range(0, weapon2HoldSound.Length)], 0.25f);
			
			yield return new WaitForSeconds (changeRate);
			
			systemWeapon2.Selected = true;
		}
	}
	
	/// <summary>
	/// Same steps as HoldWeapon0, with slot 3's model, sounds and system.
	/// </summary>
	public IEnumerator HoldWeapon3 ()
	{
		if(weapon3Has)
		{
			weapon3Model.SetActive(true);
			
			weapon3Model.animation.Play(DrawAnimation, PlayMode.StopAll);
            weapon3Model.animation.CrossFade(DrawAnimation);
			
			weaponAudioSource.PlayOneShot (weapon3HoldSound[Random.Range(0, weapon3HoldSound.Length)], 0.25f);
			
			yield return new WaitForSeconds (changeRate);
			
			systemWeapon3.Selected = true;
		}
	}
}
