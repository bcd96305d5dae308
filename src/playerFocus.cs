/*
 * Keeps the post-process depth of field focused on whatever the main camera looks at. Each frame
 * it casts a ray forward, sets the focus distance to the hit distance and stores the hit point in
 * obj.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
public class playerFocus : MonoBehaviour
{
    RaycastHit hit;
    public Vector3 obj;
    // Update is called once per frame
    void Update()
    {
        DepthOfField depthOfField;

        FindObjectOfType<PostProcessVolume>().GetComponent<PostProcessVolume>().profile.TryGetSettings<DepthOfField>(out depthOfField);
        if (Physics.Raycast(GameObject.FindGameObjectWithTag("MainCamera").transform.position, GameObject.FindGameObjectWithTag("MainCamera").transform.forward, out hit))
        {
            obj = hit.point;
            depthOfField.focusDistance.value = hit.distance;
            FindObjectOfType<PostProcessVolume>().GetComponent<PostProcessVolume>().profile.RemoveSettings<DepthOfField>();
            FindObjectOfType<PostProcessVolume>().GetComponent<PostProcessVolume>().profile.AddSettings(depthOfField);

        }
        else
        {
            // With no hit, obj is zeroed and the focus distance keeps its last value.
            obj = Vector3.zero;
        }
    }
}
