using UnityEngine;

[System.Serializable]
public class PlayerMouseLook : MonoBehaviour {

	public bool canControl = true;
	public float Sensitivity = 3;

	public float inputX;
	public float inputY;

	/// <summary>
	/// inputX turns the player around the vertical axis and inputY tilts it, held between straight
	/// up and straight down. The angles are applied every frame, so values set by other scripts
	/// (a loaded game) take effect too.
	/// </summary>
	void Update () {
		if (Time.timeScale != 0 && canControl) {
			inputX += Input.GetAxis("Mouse X") * Sensitivity;
			inputY -= Input.GetAxis("Mouse Y") * Sensitivity;
			inputY = Mathf.Clamp(inputY, -90, 90);
		}
		transform.rotation = Quaternion.Euler(inputY, inputX, 0);
	}
}
