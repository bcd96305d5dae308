using UnityEngine;

public class playerEyeball : MonoBehaviour
{
    Vector3 focus;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        RaycastHit hit;
        Physics.Raycast(transform.position, transform.forward, out hit);

        focus = hit.point;

        // A ray that hits nothing leaves hit.point at zero, so the eye turns only when something
        // was hit.
        if(focus != Vector3.zero)
        {
        transform.LookAt(focus);

        }
    }
}
