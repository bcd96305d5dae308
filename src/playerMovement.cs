/*
 * Moves the locally owned player with a CharacterController from keyboard input, and on every copy
 * eases the neck toward the last rotation received over Photon. Update first smooths the neck on
 * all copies, then returns on remote ones. The owner reads input only while the controller is
 * grounded, applies gravity every frame, moves in the player's local frame, and then feeds
 * animator flags and footstep sounds. IsGroundedTest is a short downward raycast that gates
 * jumping, the airborne flag and the jump and landing sounds. OnPhotonSerializeView sends the neck
 * rotation from the owner and stores it on the other copies.
 */
using Photon.Pun;
using UnityEngine;

public class playerMovement : MonoBehaviour, IPunObservable
{
    public GameObject client;
    public GameObject neckObj;
    public Animator anim;
    public Animator headAnim;
    public Vector3 velocity = Vector3.zero;
    private Vector3 realvelocity = Vector3.zero;
    public float sprintTime;
    public float sprint;
    private float sprintCD;
    public float slowspeed = 6.0F;
    public float speed = 6.0F;
    private bool slowwalking;
    public float walkSpeed = 6.0F;
    public float jumpSpeed = 8.0F;
    public float gravity = 20.0F;
    private Vector3 moveDirection = Vector3.zero;
    private bool triggered;
    public int currentState;

    void Start()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        controller = GetComponent<CharacterController>();
    }



    CharacterController controller;
    private bool lastAirTest;
    private Quaternion receivedNeck;
    private bool hasReceivedNeck;
    void Update()
    {
        if (hasReceivedNeck)
        {
            neckObj.transform.rotation = Quaternion.Slerp(neckObj.transform.rotation, receivedNeck, Time.deltaTime * 10);
        }
        // Remote copies stop here, after the neck smoothing above, so only the owner reads input
        // and moves.
        if (!GetComponent<PhotonView>().IsMine){ return; }
        if (controller.isGrounded)
        {
            Debug.Log("BONG");
            // Sideways input is divided by 1.25, so strafing is slower than walking forward; the
            // vector is then capped at length 1, so diagonals are not faster.
            moveDirection.x = Input.GetAxis("Horizontal") / 1.25f;
            moveDirection.y = 0;
            moveDirection.z = Input.GetAxis("Vertical");
            velocity = Vector3.ClampMagnitude(moveDirection, 1);
            // Left Shift without the right mouse button scales by walkSpeed and drains sprint;
            // otherwise speed is used. Example: sprintTime 1 at 60 fps takes about 0.033 off
            // sprint per frame.
            if (Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.Mouse1)) 
            {
                sprint -= Time.deltaTime*sprintTime*2;
                velocity *= walkSpeed;
                sprintCD = 1;
            }
            else
            {
                velocity *= speed;
            }
            if (Input.GetKeyDown(KeyCode.Space) && IsGroundedTest())
            {
                Debug.Log("Jump!");
                RaycastHit hit;
                // The ray starts 1.3 units above the player and points down, so it finds the
                // ground under the feet.
                if (Physics.Raycast(transform.position+(transform.up*1.3f), -transform.up, out hit))
                {
                    Debug.Log(Vector3.Angle(transform.up, hit.normal));
                    // Jumping only happens when the surface normal is within 20 degrees of the
                    // player's up.
                    if(20 > Vector3.Angle(transform.up, hit.normal) && -20 < Vector3.Angle(transform.up, hit.normal))
                    {
                        velocity.y = jumpSpeed;
                    }
                }
            }
        }
        // Gravity is applied every frame. On grounded frames velocity.y was just reset to 0, so
        // this leaves a small downward push that keeps the controller on the ground. In the air it
        // builds up, for example by 0.4 per frame with gravity 20 at 50 fps.
        velocity.y -= gravity * Time.deltaTime;
        // velocity is in the player's local space; TransformDirection turns it to world space, so
        // forward follows the player's facing.
        realvelocity = transform.TransformDirection(velocity);
        controller.Move(realvelocity * Time.deltaTime);
        //animationData
        bool moving;
        if (controller.velocity.magnitude > .1f) { moving = true; } else { moving = false; }
        // Holding the right mouse button shows the idle animation even while moving.
        if (Input.GetKey(KeyCode.Mouse1)) { moving = false; }
        anim.SetBool("moving", moving);
        // With walkSpeed 6, running is set once the actual speed passes 5.5.
        anim.SetBool("running", controller.velocity.magnitude > (-.5f + walkSpeed));
        anim.SetBool("airborne", !IsGroundedTest());
        // lastAirTest holds the previous frame's ground test, so a change means take-off or
        // landing. It starts false, so starting on the ground counts as a landing.
        if(lastAirTest != IsGroundedTest())
        {
            if (!IsGroundedTest())
            {
                GetComponent<footstepCycle>().JumpSound();
            }
            else
            {
                GetComponent<footstepCycle>().LandSound();
            }
        }
        lastAirTest = IsGroundedTest();
        
    }

    /// <summary>
    /// Hits anything within 1.3 units straight below the player's position. It is separate from
    /// controller.isGrounded, which gates input.
    /// </summary>
    public bool IsGroundedTest()
    {
        bool grounded = false;
        RaycastHit hit;
        if(Physics.Raycast(transform.position, -transform.up, out hit, 1.3f)) { grounded = true; }
        return grounded;
    }
    void IPunObservable.OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.IsWriting)
        {
            Quaternion rotation = neckObj.transform.rotation;
                stream.Serialize(ref rotation);
        }
        else
        {
            // Remote copies ease toward the received rotation each frame at a rate of deltaTime
            // times 10 instead of jumping to it, which hides gaps between network updates.
            receivedNeck = (Quaternion)stream.ReceiveNext();
            hasReceivedNeck = true;
                } 
    }

    



}
