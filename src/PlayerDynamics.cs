using UnityEngine;

[System.Serializable]
public class PlayerDynamics : MonoBehaviour {

	public bool canControl = true;
	public float playerSpeed = 5;
	public float playerSpeedDefault = 5;
	public float player_forward_speed = 5;
	public float player_sideways_speed = 5;
	public float player_backwards_speed = 5;
	public bool flyMode;
	public bool climbMode;
	public bool swimMode;
	public bool Sit;
	public float TimerFall;
	public float TimerFallMax = 1;
	private CharacterMotor motor;
	private float gravityDefault;

	void Start () {
		motor = GetComponent<CharacterMotor>();
		gravityDefault = motor.movement.gravity;
	}

	/// <summary>
	/// Walks the player through its CharacterMotor in the direction it faces, each direction at the
	/// smaller of its own speed and playerSpeed (never below 0); playerSpeed comes back to
	/// playerSpeedDefault by one unit a second. In a fly, climb or swim zone gravity is off and
	/// holding Jump rises. TimerFall counts the seconds off the ground, for HealthController's fall
	/// damage.
	/// </summary>
	void Update () {
		playerSpeed = Mathf.MoveTowards(playerSpeed, playerSpeedDefault, Time.deltaTime);
		float speed = Mathf.Max(playerSpeed, 0);
		Vector3 move = Vector3.zero;
		if (canControl) {
			float forward = Input.GetAxis("Vertical");
			move = new Vector3(Input.GetAxis("Horizontal") * Mathf.Min(player_sideways_speed, speed), 0, forward * Mathf.Min(forward > 0 ? player_forward_speed : player_backwards_speed, speed));
		}
		motor.inputMoveDirection = Quaternion.Euler(0, transform.eulerAngles.y, 0) * move;
		motor.inputJump = canControl && Input.GetButton("Jump");
		if (flyMode || climbMode || swimMode) {
			motor.movement.gravity = 0;
			motor.movement.velocity.y = motor.inputJump ? player_forward_speed : 0;
		} else {
			motor.movement.gravity = gravityDefault;
		}
		if (GetComponent<CharacterController>().isGrounded)
			TimerFall = 0;
		else
			TimerFall += Time.deltaTime;
	}
}
