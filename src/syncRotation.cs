using Photon.Pun;
using UnityEngine;

/// <summary>
/// Shares one object's rotation over Photon. The owner sends it, and other copies ease toward it at
/// deltaTime times 10.
/// </summary>
public class syncRotation : MonoBehaviour,IPunObservable
{
    public GameObject obj;
    void IPunObservable.OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.IsWriting)
        {
            Quaternion time = obj.transform.rotation;
                stream.Serialize(ref time);
        }
        else
        {
                obj.transform.rotation = Quaternion.Slerp(obj.transform.rotation, (Quaternion)stream.ReceiveNext(), Time.deltaTime * 10);
        } 
    }

}
