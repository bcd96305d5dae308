/*
 * On the master client only, spawns prefabName as a room-owned network object at this object's
 * position and rotation. Every client, master included, then destroys this object.
 */
using Hashtable = ExitGames.Client.Photon.Hashtable;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;

public class buildingManager : MonoBehaviour
{
    public string prefabName;

    void Start()
    {
        if(!PhotonNetwork.IsMasterClient)
        { Destroy(this.gameObject); }
        else
        {
            PhotonNetwork.InstantiateSceneObject(prefabName, transform.position, transform.rotation);
            Destroy(this.gameObject);
        }
    }

    void Update()
    {
        
    }
}
