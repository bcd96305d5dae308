using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

/// <summary>
/// Its anchor value picks which clothingAnchr clothingManager reparents this part to.
/// </summary>
public class clothingPart : MonoBehaviour
{
    public ClothingAnchor anchor;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
