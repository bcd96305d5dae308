using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

public class disableIfNotMaster : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Checked only once at Start. A later master switch does not re-enable the object.
        if(!PhotonNetwork.IsMasterClient)
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
