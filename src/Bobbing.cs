/*
 * Moves and tilts RootBob to make the head bob. Each frame it picks one of five parameter sets,
 * each with an amplitude and speed for the local y position and for the y and z rotation. It
 * copies that set into the Root* fields and eases RootBob toward sine waves built from them. On
 * the ground outside swim mode, the set depends on how playerSpeed compares with its value at
 * Start, and bobbing needs more than 1 unit per second. In swim mode bobbing always runs, and in
 * the air outside swim mode RootBob is left unchanged.
 */
using UnityEngine;

[System.Serializable]
public class Bobbing : MonoBehaviour
{
    public CharacterController CharacterControllerComponent;
    public Transform RootBob;
    /// <summary>
    /// The Root* fields hold the currently selected set and are rewritten every frame before use.
    /// </summary>
    private float RootPositionY;
    private float RootPositionYSpeed;
    private float RootRotationY;
    private float RootRotationYSpeed;
    private float RootRotationZ;
    private float RootRotationZSpeed;
    public PlayerDynamics player_dynamics;
    /// <summary>
    /// Baseline speed, read once in Start; later playerSpeed values are compared against it to
    /// choose Slow, Fast or Normal.
    /// </summary>
    private float playerDynFSpeed;
    //Normal
    public float NormalPosY = 0.1f;
    public float NormalPosYSpeed = 10f;
    public float NormalRotY = 0.1f;
    public float NormalRotYSpeed = 5f;
    public float NormalRotZ = 0.1f;
    public float NormalRotZSpeed = 5f;
    //Slow
    public float SlowPosY = 0.1f;
    public float SlowPosYSpeed = 10f;
    public float SlowRotY = 0.1f;
    public float SlowRotYSpeed = 5f;
    public float SlowRotZ = 0.1f;
    public float SlowRotZSpeed = 5f;
    //Fast
    public float FastPosY = 0.1f;
    public float FastPosYSpeed = 10f;
    public float FastRotY = 0.1f;
    public float FastRotYSpeed = 5f;
    public float FastRotZ = 0.1f;
    public float FastRotZSpeed = 5f;
    //Swim
    public float SwimPosY = 0.1f;
    public float SwimPosYSpeed = 10f;
    public float SwimRotY = 0.1f;
    public float SwimRotYSpeed = 5f;
    public float SwimRotZ = 0.1f;
    public float SwimRotZSpeed = 5f;
    //SwimStay
    public float SwimStayPosY = 0.1f;
    public float SwimStayPosYSpeed = 10f;
    public float SwimStayRotY = 0.1f;
    public float SwimStayRotYSpeed = 5f;
    public float SwimStayRotZ = 0.1f;
    public float SwimStayRotZSpeed = 5f;

    void Start()
    {
        playerDynFSpeed = player_dynamics.playerSpeed;
    }
    void Update()
    {
        if (CharacterControllerComponent.isGrounded && !player_dynamics.swimMode)
        {
            Vector3 localpos = RootBob.localPosition;
            Quaternion localRot = RootBob.localRotation;
            //Slow From Default
            if (player_dynamics.playerSpeed < playerDynFSpeed)
            {
                RootPositionY = SlowPosY;
                RootPositionYSpeed = SlowPosYSpeed;
                RootRotationY = SlowRotY;
                RootRotationYSpeed = SlowRotYSpeed;
                RootRotationZ = SlowRotZ;
                RootRotationZSpeed = SlowRotZSpeed;
            }
            //Fast From Default
            else if (player_dynamics.playerSpeed > playerDynFSpeed) 
            {
                RootPositionY = FastPosY;
                RootPositionYSpeed = FastPosYSpeed;
                RootRotationY = FastRotY;
                RootRotationYSpeed = FastRotYSpeed;
                RootRotationZ = FastRotZ;
                RootRotationZSpeed = FastRotZSpeed;
            }
            //Normal
            else
            {
                RootPositionY = NormalPosY;
                RootPositionYSpeed = NormalPosYSpeed;
                RootRotationY = NormalRotY;
                RootRotationYSpeed = NormalRotYSpeed;
                RootRotationZ = NormalRotZ;
                RootRotationZSpeed = NormalRotZSpeed;
            }
            if (CharacterControllerComponent.isGrounded)
            {
                    // Below 1 unit per second the player counts as standing still, and the bob
                    // eases back to rest.
                    if (CharacterControllerComponent.velocity.magnitude > 1)
					{
						// The target swings between -RootPositionY and +RootPositionY; with the
						// defaults of 0.1 and speed 10, one cycle takes about 0.63 s.
						float finalPos = RootPositionY * Mathf.Sin(Time.time * RootPositionYSpeed);
						// Using Time.deltaTime as the Lerp factor closes that fraction of the gap
						// each frame (about 1/60 at 60 fps), so the bob trails the sine smoothly
						// instead of snapping to it.
						localpos.y = Mathf.Lerp (localpos.y, finalPos, Time.deltaTime);
						RootBob.localPosition = localpos;

						float finalRotY = RootRotationY * Mathf.Sin(Time.time * RootRotationYSpeed);
						float finalRotZ = RootRotationZ * Mathf.Sin(Time.time * RootRotationZSpeed);
						// These are the raw y and z quaternion components, not Euler angles, so
						// the amounts are in quaternion units rather than degrees.
						localRot.y = Mathf.Lerp (localRot.y, finalRotY, Time.deltaTime);
						localRot.z = Mathf.Lerp (localRot.z, finalRotZ, Time.deltaTime);
						RootBob.localRotation = localRot;
					} 
					else
					{
						localpos.y = Mathf.Lerp (localpos.y, 0f, Time.deltaTime);
						RootBob.localPosition = localpos;

						localRot.y = Mathf.Lerp (localRot.y, 0f, Time.deltaTime);
						localRot.z = Mathf.Lerp (localRot.z, 0f, Time.deltaTime);
						RootBob.localRotation = localRot;
					}
            }
        }
        // Swim mode skips the grounded block above, so this is the only bobbing while swimming,
        // and it ignores isGrounded.
        if (player_dynamics.swimMode)
        {
            Vector3 localpos = RootBob.localPosition;
            Quaternion localRot = RootBob.localRotation;

            // Moving uses the Swim set; drifting below 1 unit per second uses SwimStay, and both
            // keep oscillating.
            if (CharacterControllerComponent.velocity.magnitude > 1)
            {
                RootPositionY = SwimPosY;
                RootPositionYSpeed = SwimPosYSpeed;
                RootRotationY = SwimRotY;
                RootRotationYSpeed = SwimRotYSpeed;
                RootRotationZ = SwimRotZ;
                RootRotationZSpeed = SwimRotZSpeed;
            }
            else
            {
                RootPositionY = SwimStayPosY;
                RootPositionYSpeed = SwimStayPosYSpeed;
                RootRotationY = SwimStayRotY;
                RootRotationYSpeed = SwimStayRotYSpeed;
                RootRotationZ = SwimStayRotZ;
                RootRotationZSpeed = SwimStayRotZSpeed;
            }
            float finalPos = RootPositionY * Mathf.Sin(Time.time * RootPositionYSpeed);
            localpos.y = Mathf.Lerp(localpos.y, finalPos, Time.deltaTime);
            RootBob.localPosition = localpos;

            float finalRotY = RootRotationY * Mathf.Sin(Time.time * RootRotationYSpeed);
            float finalRotZ = RootRotationZ * Mathf.Sin(Time.time * RootRotationZSpeed);
            localRot.y = Mathf.Lerp(localRot.y, finalRotY, Time.deltaTime);
            localRot.z = Mathf.Lerp(localRot.z, finalRotZ, Time.deltaTime);
            RootBob.localRotation = localRot;
        }
    }
}
