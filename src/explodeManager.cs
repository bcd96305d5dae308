/*
 * On the owner's client only, deals damage once at spawn to every entityHealth within range,
 * scaled by distance. The damage is sent to each target's PhotonView as a TakeDamage RPC.
 */
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

public class explodeManager : MonoBehaviour
{
    public float damage;
    public float range;

    // Start is called before the first frame update
    void Start()
    {
        if (!GetComponent<PhotonView>().IsMine)
        { return; }

        BlowUp();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void BlowUp()
    {
        foreach(entityHealth eh in FindObjectsOfType<entityHealth>())
        {
            if(Vector3.Distance(eh.transform.position, transform.position) <= range)
            {
                // Damage falls linearly from full at the centre to zero at the edge. For example,
                // damage 100, range 10 and distance 4 give 100/10*6 = 60.
                float damageToSend = damage / range * (range - Vector3.Distance(eh.transform.position, transform.position));
                eh.GetComponent<PhotonView>().RPC("TakeDamage", RpcTarget.AllBufferedViaServer, damageToSend, eh.transform.position);
            }

        }
    }

}
