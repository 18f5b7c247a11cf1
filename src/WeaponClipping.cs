/*
 * Each frame eases the weapon's local z toward clipping while a forward ray within range hits
 * layer, otherwise toward zero.
 */
using UnityEngine;

[System.Serializable]
public class WeaponClipping : MonoBehaviour
{
	public GameObject weapon;
	public float range = 0.5f;
	public float clipping = -0.1f;
	
	private float weapon_z;
	
	public LayerMask layer;
	
	public void Update ()
	{
		Vector3 direction;
		Vector3 localPosition = weapon.transform.localPosition;
		// Eases toward last frame's target, closing about a sixth of the gap per frame at 60 fps.
		localPosition.z = Mathf.Lerp(localPosition.z, weapon_z, Time.deltaTime * 10);
		weapon.transform.localPosition = localPosition;
		direction = transform.TransformDirection(Vector3.forward);
		if (Physics.Raycast (transform.position, direction, range, layer))
		{
			weapon_z = clipping;
		}
		else weapon_z = 0;
	}
}
