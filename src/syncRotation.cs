using Photon.Pun;
using UnityEngine;

/// <summary>
/// Shares one object's rotation over Photon. The owner sends it, and other copies ease toward the
/// last one received at deltaTime times 10 each frame.
/// </summary>
public class syncRotation : MonoBehaviour,IPunObservable
{
    public GameObject obj;
    private Quaternion received;
    private bool hasReceived;

    void Update()
    {
        if (hasReceived)
        {
            obj.transform.rotation = Quaternion.Slerp(obj.transform.rotation, received, Time.deltaTime * 10);
        }
    }

    void IPunObservable.OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.IsWriting)
        {
            Quaternion rotation = obj.transform.rotation;
                stream.Serialize(ref rotation);
        }
        else
        {
                received = (Quaternion)stream.ReceiveNext();
                hasReceived = true;
        } 
    }

}
