using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
public class playerFocus : MonoBehaviour
{
    RaycastHit hitt;
    public Vector3 obj;
    // Update is called once per frame
    void Update()
    {
        DepthOfField dph;

        FindObjectOfType<PostProcessVolume>().GetComponent<PostProcessVolume>().profile.TryGetSettings<DepthOfField>(out dph);
        if (Physics.Raycast(GameObject.FindGameObjectWithTag("MainCamera").transform.position, GameObject.FindGameObjectWithTag("MainCamera").transform.forward, out hitt))
        {
            obj = hitt.point;
            dph.focusDistance.value = hitt.distance;
            FindObjectOfType<PostProcessVolume>().GetComponent<PostProcessVolume>().profile.RemoveSettings<DepthOfField>();
            FindObjectOfType<PostProcessVolume>().GetComponent<PostProcessVolume>().profile.AddSettings(dph);

        }
        else
        {
            obj = Vector3.zero;
        }
    }
}
