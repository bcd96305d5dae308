/*
 * Turns this object each frame to face the movement of the parent CharacterController, or to match
 * the controller's rotation when it is still. It then eases from the previous rotation, so the
 * turn is smoothed. Only the owning client runs it.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.AI;

public class faceVelocity : MonoBehaviour
{

    CharacterController controller;
    NavMeshAgent agent;

   
    private Vector3 dir;
    private float cooldown;
    // Start is called before the first frame update
    void Start()
    {

        if (GetComponentInParent<CharacterController>() != null)
        {
        controller = GetComponentInParent<CharacterController>();
        }

       
    }

    // Update is called once per frame
    void Update()
    {
        if (!GetComponentInParent<PhotonView>().IsMine)
        {
            return;
        }
        Quaternion previousRotation = new Quaternion();
        previousRotation.eulerAngles = transform.rotation.eulerAngles;
        
        if (GetComponentInParent<CharacterController>() != null)
        {
            Vector3 controllerMove = controller.velocity;
            if (controllerMove != Vector3.zero)
            {
                transform.forward = controllerMove;
                // Zeroes the pitch so that moving up or down slopes does not tilt the model.
                transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, transform.eulerAngles.z);
            }
            else
            {
                transform.rotation = controller.transform.rotation;
            }
        }
       

          // The factor is deltaTime*5, so at 100 fps each frame closes 0.01*5 = 5% of the
          // remaining turn.
          transform.rotation = Quaternion.Slerp(previousRotation, transform.rotation, Time.deltaTime * 5);
    }
}
