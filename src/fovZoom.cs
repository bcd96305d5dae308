/*
 * Eases the field of view of the active Cinemachine camera toward min while the right mouse button
 * is held, and toward max otherwise.
 */
using Cinemachine;
using UnityEngine;

public class fovZoom : MonoBehaviour
{
    public float min;
    public float max;
    public float pipchikfov;

    private float target;

    public CinemachineVirtualCamera cam;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKey(KeyCode.Mouse1))
        {
            target = min;
        }
        else
        {
            target = max;
        }
        // Nothing changes while no virtual camera is live.
        if(FindObjectOfType<CinemachineBrain>().ActiveVirtualCamera == null)
        {
            return;
        }
       

        // Moves at most 250 degrees per second without passing the target. At 60 fps and 10
        // degrees short, the step is min(4.17, 10) = 4.17.
        if (cam.m_Lens.FieldOfView < target)
        {
            FindObjectOfType<CinemachineBrain>().ActiveVirtualCamera.VirtualCameraGameObject.GetComponent<CinemachineVirtualCamera>().m_Lens.FieldOfView += Mathf.Min(Time.deltaTime * 250, target - cam.m_Lens.FieldOfView);
        }

        if (cam.m_Lens.FieldOfView > target)
        {
            FindObjectOfType<CinemachineBrain>().ActiveVirtualCamera.VirtualCameraGameObject.GetComponent<CinemachineVirtualCamera>().m_Lens.FieldOfView -= Mathf.Min(Time.deltaTime * 250, cam.m_Lens.FieldOfView - target);
        }
    }
}
