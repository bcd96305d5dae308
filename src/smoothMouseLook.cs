/*
 * Turns mouse movement into a smoothed local rotation for the owning player. rotationX and
 * rotationY are running totals that other code, such as weapon recoil, can add to. Each frame the
 * new total is added to a list, the oldest entry is dropped once the list is full, and the list is
 * averaged, clamped and applied relative to the rotation captured in Start. axes picks yaw only,
 * pitch only, or both. Only the owner runs it, checked through this object's PhotonView or, when
 * isChild is set, through the parent's.
 */
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Mouse Look")]
public class smoothMouseLook : MonoBehaviour
{
    public enum RotationAxes
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 15F;
    public float sensitivityY = 15F;
    public float minimumX = -360F;
    public float maximumX = 360F;
    public float minimumY = -60F;
    public float maximumY = 60F;
    public float rotationX = 0F;
    public float rotationY = 0F;
    private List<float> rotArrayX = new List<float>();
    float rotAverageX = 0F;
    private List<float> rotArrayY = new List<float>();
    float rotAverageY = 0F;
    /// <summary>
    /// This is the window size. The oldest entry is removed once the list reaches this count, so 20
    /// keeps at most 19 entries.
    /// </summary>
    public float frameCounter = 20;
    Quaternion originalRotation;

    // Update is called once per frame
    public bool isChild = false;
    void LateUpdate(){}
    void Update()
    {
        // Child objects such as a neck have no PhotonView of their own, so ownership is read from
        // the parent.
        if (isChild)
        {
            if (!GetComponentInParent<PhotonView>().IsMine) { return ; }
        }
        else
        {
            if (!GetComponent<PhotonView>().IsMine) { return; }
        }
        if (axes == RotationAxes.MouseXAndY)
        {
            rotAverageY = 0f;
            rotAverageX = 0f;

            // The totals themselves are never clamped, only their average. Pushing past maximumY
            // 60 keeps raising rotationY, and the mouse must come back that far before the view
            // moves down.
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationX += Input.GetAxis("Mouse X") * sensitivityX;

            rotArrayY.Add(rotationY);
            rotArrayX.Add(rotationX);

            if (rotArrayY.Count >= frameCounter)
            {
                rotArrayY.RemoveAt(0);
            }
            if (rotArrayX.Count >= frameCounter)
            {
                rotArrayX.RemoveAt(0);
            }

            for (int j = 0; j < rotArrayY.Count; j++)
            {
                rotAverageY += rotArrayY[j];
            }
            for (int i = 0; i < rotArrayX.Count; i++)
            {
                rotAverageX += rotArrayX[i];
            }

            // The list always has at least one entry here because a value was just added.
            rotAverageY /= rotArrayY.Count;
            rotAverageX /= rotArrayX.Count;

            rotAverageY = ClampAngle(rotAverageY, minimumY, maximumY);
            rotAverageX = ClampAngle(rotAverageX, minimumX, maximumX);

            // Rotating about Vector3.left makes positive rotationY tilt the view up.
            Quaternion yQuaternion = Quaternion.AngleAxis(rotAverageY, Vector3.left);
            Quaternion xQuaternion = Quaternion.AngleAxis(rotAverageX, Vector3.up);

            // Yaw is applied before pitch, so pitch is about the already-turned side axis.
            transform.localRotation = originalRotation * xQuaternion * yQuaternion;
        }
        else if (axes == RotationAxes.MouseX)
        {
            rotAverageX = 0f;

            rotationX += Input.GetAxis("Mouse X") * sensitivityX;
            rotArrayX.Add(rotationX);

            if (rotArrayX.Count >= frameCounter)
            {
                rotArrayX.RemoveAt(0);
            }
            for (int i = 0; i < rotArrayX.Count; i++)
            {
                rotAverageX += rotArrayX[i];
            }
            rotAverageX /= rotArrayX.Count;

            rotAverageX = ClampAngle(rotAverageX, minimumX, maximumX);

            Quaternion xQuaternion = Quaternion.AngleAxis(rotAverageX, Vector3.up);
            transform.localRotation = originalRotation * xQuaternion;
        }
        else
        {
            rotAverageY = 0f;

            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotArrayY.Add(rotationY);

            if (rotArrayY.Count >= frameCounter)
            {
                rotArrayY.RemoveAt(0);
            }
            for (int j = 0; j < rotArrayY.Count; j++)
            {
                rotAverageY += rotArrayY[j];
            }
            rotAverageY /= rotArrayY.Count;

            rotAverageY = ClampAngle(rotAverageY, minimumY, maximumY);

            Quaternion yQuaternion = Quaternion.AngleAxis(rotAverageY, Vector3.left);
            transform.localRotation = originalRotation * yQuaternion;
        }

    }

    void Start()
    {
        // Make the rigid body not change rotation
        Rigidbody rb = GetComponent<Rigidbody>();
        // Freezing the rigidbody's rotation stops physics from fighting the mouse rotation.
        if (rb)
            rb.freezeRotation = true;
        // Captured once; every later rotation is built on top of this one.
        originalRotation = transform.localRotation;
    }

    /// <summary>
    /// The C# remainder keeps the sign, so 370 becomes 10 and -400 becomes -40 before clamping. The
    /// two inner checks can then no longer change the value.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        angle = angle % 360;
        if ((angle >= -360F) && (angle <= 360F))
        {
            if (angle < -360F)
            {
                angle += 360F;
            }
            if (angle > 360F)
            {
                angle -= 360F;
            }
        }
        return Mathf.Clamp(angle, min, max);
    }
}
