using Photon.Pun;
using UnityEngine;

/// <summary>
/// Tags a collider with the surface footstepCycle uses to pick step and landing sounds.
/// </summary>
public class footstepMaterial : MonoBehaviour
{
    public surfaceMaterial material;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
