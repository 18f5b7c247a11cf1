/*
 * Moves the player to the GetIn transform, either when they walk into the trigger or, if needUse
 * is set, when they press Use inside it. While the Transfer coroutine runs, Update glides the
 * camera toward GetIn at eye height. After duration seconds the coroutine teleports the player and
 * restores the camera's local offset. canInput is cleared for the whole transfer so a second press
 * or trigger entry cannot start an overlapping one. OnGUI shows the key prompt only in the
 * Use-driven mode.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class GetInTransfer : MonoBehaviour
{
	public bool canInput = true;
	public bool inTrigger;
	public bool needUse;
	public Font font;
	private float fontSize;
	private GameObject player;
	private GameObject playerCamera;
	public Transform GetIn;
	private float tracker;
	private float duration = 0.5f;
	private bool played;
	private float camPosY;
	private Vector3 defaultCamPos;
	public virtual void  Start ()
	{
		player = GameObject.FindWithTag("Player");
		playerCamera = GameObject.FindWithTag("MainCamera");
		defaultCamPos = playerCamera.transform.localPosition;
	}
	public virtual void  Update ()
	{
		if (played)
		{
			// A sitting player gets a lower eye height over the target (0.1 instead of 0.85), so
			// the camera ends up roughly where it will sit after the teleport.
			if (player.GetComponent<PlayerDynamics>().Sit)
				camPosY = 0.1f;
			else
				camPosY = 0.85f;
			playerCamera.transform.position = Vector3.Lerp(playerCamera.transform.position, GetIn.position + Vector3.up * camPosY, tracker);
			// tracker rises by deltaTime/duration, so with duration 0.5 it reaches 1 after about
			// half a second, matching the coroutine's wait.
			if (tracker < 1)
				tracker += Time.deltaTime / duration;
		}
		if (Time.timeScale != 0 && canInput && Time.timeScale != 0 && inTrigger && Input.GetButtonDown("Use") && needUse)
		{
			StartCoroutine(Transfer());
		}
	}
	public virtual IEnumerator  Transfer ()
	{
		canInput = false;
		played = true;
		tracker = 0;
		// Waits exactly duration so the teleport lands when the camera glide has run its course.
		yield return new WaitForSeconds(duration);
		played = false;
		player.transform.position = GetIn.position;
		// The glide overwrote the camera's world position; resetting its local position
		// re-attaches it at the normal offset from the player's new position.
		playerCamera.transform.localPosition = defaultCamPos;
		canInput = true;
	}
	public virtual void  OnTriggerEnter ( Collider Player  )
	{
		if (Player.gameObject.tag == "Player")
		{
			inTrigger = true;
			if (canInput && !needUse)
				StartCoroutine(Transfer());
		}
	}
	public virtual void  OnTriggerExit ( Collider Player  )
	{
		if (Player.gameObject.tag == "Player")
			inTrigger = false;
	}
	public virtual void  OnGUI ()
	{
		// Integer division: a 1920-pixel-wide screen gives a font size of 19.
		fontSize = Screen.width / 100;
		if (Time.timeScale != 0 && inTrigger && needUse)
		{
			GUI.depth = 1;
			Color guiColor = GUI.color;
			guiColor.a = 1;
			GUI.color = guiColor;
			GUI.skin.font = font;
			GUI.skin.label.fontSize = (int)fontSize;
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			GUI.Label(new Rect(0, Screen.height - Screen.height / 8, Screen.width, Screen.height), "PRESS E TO GET IN");
		}
	}

}
