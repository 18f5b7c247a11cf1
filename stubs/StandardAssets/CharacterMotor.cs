// Stand-in for the engine vendor's standard character motor (a standard-assets script). It moves the
// object's CharacterController by movement.velocity each frame, with movement.gravity; on the ground the
// velocity follows inputMoveDirection and a press of inputJump rises jumping.baseHeight; in the air the
// velocity is kept, so a launch drifts until landing ends it.
using System;
using UnityEngine;

[Serializable]
public class CharacterMotorMovement
{
	public Vector3 velocity;
	public float gravity = 10;
}

[Serializable]
public class CharacterMotorJumping
{
	public float baseHeight = 1;
}

[Serializable]
public class CharacterMotor : MonoBehaviour
{
	public Vector3 inputMoveDirection;
	public bool inputJump;
	public CharacterMotorMovement movement = new CharacterMotorMovement();
	public CharacterMotorJumping jumping = new CharacterMotorJumping();
	private bool jumpHeld;

	void Update()
	{
		CharacterController controller = GetComponent<CharacterController>();
		Vector3 velocity = movement.velocity;
		bool grounded = controller.isGrounded && velocity.y <= 0;
		if (grounded || movement.gravity == 0)
		{
			velocity.x = inputMoveDirection.x;
			velocity.z = inputMoveDirection.z;
		}
		if (grounded)
		{
			velocity.y = 0;
			if (inputJump && !jumpHeld)
				velocity.y = Mathf.Sqrt(2 * jumping.baseHeight * movement.gravity);
		}
		jumpHeld = inputJump;
		velocity.y -= movement.gravity * Time.deltaTime;
		controller.Move(velocity * Time.deltaTime);
		movement.velocity = velocity;
	}
}
