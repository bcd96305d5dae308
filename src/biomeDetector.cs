using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

public class biomeDetector : MonoBehaviour
{
    public bool winter;
    public GameObject winterob;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Copies the flag every frame, so triggers only need to set winter.
        winterob.SetActive(winter);
    }
}
