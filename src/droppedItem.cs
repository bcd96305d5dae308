/*
 * Shows a dropped pickup as one of its model children, kept in sync over Photon, and lets the
 * local player pick it up with E. On start the owner sends its item id as a buffered RPC, so
 * players who join later also run UpdateItem. Picking it up gives the matching template's weapon
 * to the local playerWeapon, then empties the item and destroys it. Id 0 counts as empty and
 * cannot be picked up.
 */
using Photon.Pun;
using UnityEngine;

[RequireComponent(typeof(reloadAudio))]

public class droppedItem : MonoBehaviour
{
 
    public itemTemplate[] temps;
    public int currentId = 0;
    public GameObject[] models;
    // Start is called before the first frame update
    void Start()
    {
        if(GetComponentInParent<PhotonView>().IsMine == true)
        {
        GetComponent<PhotonView>().RPC("UpdateItem", RpcTarget.AllBufferedViaServer, currentId);
        }

    }

    [PunRPC]
    public void UpdateItem(int item)
    {
        foreach(GameObject model in models)
        {
            model.SetActive(false);
        }
        currentId = item;
        // The id indexes both models here and temps on pickup, so it must fit both arrays.
        models[currentId].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            if (currentId != 0)
            {
                RaycastHit hit;
                // A hit counts only if it lands on this object's own collider within 5 units
                // straight ahead of the main camera.
                if (Physics.Raycast(Camera.main.gameObject.transform.position, Camera.main.gameObject.transform.forward, out hit, 5f))
                {
                    if (hit.collider.gameObject == gameObject)
                    {
                        foreach (PhotonView player in FindObjectsOfType<PhotonView>())
                        {
                            // Only views owned by this client that carry a playerWeapon receive
                            // the weapon.
                            if (player.IsMine && player.GetComponent<playerWeapon>() != null)
                            {
                                player.GetComponent<playerWeapon>().PickupWeapon(temps[currentId].equipable);

                            }
                        }
                        // Only the owner can remove the item, so it is emptied for everyone first and
                        // cannot be picked up again.
                        GetComponent<PhotonView>().RPC("UpdateItem", RpcTarget.AllBufferedViaServer, 0);
                        PhotonNetwork.Destroy(gameObject);
                    }
                }
            }
        }
        else
        {
            
        }
    }
}
