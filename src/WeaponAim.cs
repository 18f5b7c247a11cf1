using UnityEngine;

public class WeaponAim : MonoBehaviour {

	public bool canInput = true;

	public Camera PlayerCamera;
	public bool Aiming; //Is player aiming.
	public float AimSpeed = 5; //Aiming speed.

	public int AimFovInitial = 60; //Camera fov while not aiming.
	public int AimFovDifference = 20; //Fov difference between not aiming and aiming.

	public GameObject weaponModel; //Weapon model object.

	Vector3 DefaultPosition;

	public Vector3 AimPosition; //Weapon position when aiming.
	
	public void Start (){
		// The inspector value is overwritten by the camera's starting FOV. Aiming targets that
		// minus AimFovDifference, e.g. 60 → 40.
		AimFovInitial = (int) PlayerCamera.fieldOfView;
		DefaultPosition = weaponModel.transform.localPosition;
	}
	
	public void Update (){
		if (Time.timeScale != 0 && canInput && Input.GetButton("Aim")) {
			Aiming = true;
			// A Lerp by deltaTime * AimSpeed eases toward the target. At 60 fps and speed 5, each
			// frame closes about 8% of the remaining gap.
			PlayerCamera.fieldOfView = Mathf.Lerp(PlayerCamera.fieldOfView, AimFovInitial - AimFovDifference, Time.deltaTime * AimSpeed);
			weaponModel.transform.localPosition = Vector3.Lerp(weaponModel.transform.localPosition, AimPosition, Time.deltaTime * AimSpeed);
		} else {
			Aiming = false;
			PlayerCamera.fieldOfView = Mathf.Lerp(PlayerCamera.fieldOfView, AimFovInitial, Time.deltaTime * AimSpeed);
			weaponModel.transform.localPosition = Vector3.Lerp(weaponModel.transform.localPosition, DefaultPosition, Time.deltaTime * AimSpeed);
		}
	}
}
