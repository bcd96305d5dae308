/*
 * Holds a networked health value. TakeDamage runs as an RPC on each copy, lowers health and shows
 * a floating number, and the owning copy removes the object once health is at or below zero.
 */
using Photon.Pun;
using TMPro;
using UnityEngine;

public class entityHealth : MonoBehaviour
{

    public float currentHealth;
    public GameObject damageMarker;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!GetComponent<PhotonView>().IsMine) { return; }
        if(currentHealth <= 0)
        {
            if(GetComponent<playerMovement>() != null)
            {
                // Players also mark their client as unspawned and drop their weapon before
                // removal.
                GetComponent<playerMovement>().client.GetComponent<spawnPlayer>().spawned = false;
                GetComponent<playerWeapon>().DropWeapon();
            }
            PhotonNetwork.Destroy(gameObject);
        }
    }

    [PunRPC]
    public void TakeDamage(float damage, Vector3 pos)
    {
        currentHealth -= damage;

        GameObject marker = Instantiate(damageMarker, transform.position, transform.rotation);
        marker.GetComponentInChildren<TextMeshPro>().text = Mathf.RoundToInt(damage).ToString();
    }
}
