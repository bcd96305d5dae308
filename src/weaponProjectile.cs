/*
 * Every copy plays the fire sound in Start. Only the owner launches the projectile and handles
 * collisions: a damage RPC to objects with entityHealth, a networked spawn of onCollide, and an
 * optional networked destroy.
 */
using Photon.Pun;
using UnityEngine;

public class weaponProjectile : MonoBehaviour
{
    public float damage;
    public float startSpeed;
    public GameObject onCollide;
    public bool destroyObOnHit;
    public GameObject whoFiredThis;
    public AudioClip fireFX;
    // Start is called before the first frame update
    void Start()
    {
        if (fireFX != null)
        {
            GetComponent<reloadAudio>().PlayReloadAudio(fireFX);
        }
        if (!GetComponent<PhotonView>().IsMine) { return; }
        // Impulse changes velocity by startSpeed divided by mass; with mass 1 and startSpeed 30,
        // the projectile leaves at 30 units per second.
        GetComponent<Rigidbody>().AddForce(transform.forward * startSpeed, ForceMode.Impulse);
            
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter(Collision other)
    {
        if (!GetComponent<PhotonView>().IsMine) { return; }
        GameObject temp = new GameObject();
        temp.AddComponent<WaitTillDestory>().seconds = 5;
        temp.transform.position = transform.position;
        if (other.collider.gameObject.GetComponent<entityHealth>() != null)
        {
            // The hit object must also have a PhotonView. The damage applies on all clients
            // through the server, and is buffered for later joiners.
            other.collider.gameObject.GetComponent<PhotonView>().RPC("TakeDamage", RpcTarget.AllBufferedViaServer, damage, transform.position);
        }
        if(onCollide != null)
        {
            PhotonNetwork.Instantiate(onCollide.name, transform.position, transform.rotation);
        }
        if (destroyObOnHit)
        {
            PhotonNetwork.Destroy(gameObject);
        }
    }
}
