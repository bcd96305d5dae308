/*
 * Handles equipping, firing, melee, reloading and dropping weapons for the owning player.
 * currentWeapon indexes temps, models and leftModels in parallel, and index 0 means no weapon, so
 * firing, reloading and dropping skip it. Every weapon change goes through the RefreshModels RPC,
 * buffered to all, so players who join later see the same model. A reload starts by setting the
 * animator trigger and the reloading flag, and it ends only when Reload is called, which refills
 * the clip. Firing spawns a networked projectile and adds recoil to the smoothMouseLook totals.
 */
using Photon.Pun;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class playerWeapon : MonoBehaviour
{
    public itemTemplate[] temps;
    public GameObject[] models;
    public GameObject[] leftModels;
    public int currentWeapon;
    public GameObject neck;
    public int currentAmmo;
    private float currentCooldownLeft;
    [SerializeField] private GameObject droppedWeapom;
    private bool lastaim;
    private bool reloading;
    // Start is called before the first frame update
    void Start()
    {
        // Only the owner announces the starting weapon. AllBuffered also replays the RPC to
        // players who join later.
        if (!GetComponent<PhotonView>().IsMine) { return; }
        GetComponent<PhotonView>().RPC("RefreshModels", RpcTarget.AllBuffered, currentWeapon);

    }

    private GameObject pipBoy;
    // Update is called once per frame
    void Update()
    {
        if(!GetComponent<PhotonView>().IsMine) { return; }
        // Holding the right mouse button blocks both the empty-clip reload and the R reload.
        lastaim = Input.GetKey(KeyCode.Mouse1);
        if (Input.GetKeyDown(KeyCode.G))
        {
            DropWeapon();
        }
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            GetComponent<Animator>().SetTrigger("equip");
        }
        // The cooldown keeps counting below zero while idle, so the next shot is ready at once.
        currentCooldownLeft -= Time.deltaTime;
        if (Input.GetKey(KeyCode.Mouse0) && currentCooldownLeft <= 0  && currentWeapon != 0 && !reloading) {
            if (temps[currentWeapon].equipable.melee)
            {
                StartCoroutine(SwingMelee());
            }
            else if (currentAmmo <= 0){
                if (!lastaim)
                {
                    GetComponent<Animator>().SetTrigger("reload");
                    reloading = true;
                }
            }
                
            else
            {
                FireGun();
                currentAmmo -= 1;
            }
                
            // Set after every branch, including starting a reload. fireRate is the number of
            // seconds between actions; 0.1 allows ten per second.
            currentCooldownLeft = temps[currentWeapon].equipable.fireRate;
        }
        // R only reloads when the clip is not already full.
        if (Input.GetKeyDown(KeyCode.R) && currentCooldownLeft <= 0 && currentWeapon != 0 && !lastaim && currentAmmo != temps[currentWeapon].equipable.clipSize)
        {
            GetComponent<Animator>().SetTrigger("reload");
            reloading = true;
        }

     
    }

    private void FireGun()
    {
        GetComponent<Animator>().SetTrigger("fire");
        Transform temp = new GameObject().transform;
        // Destroy waits for the end of the frame, so the empty object still gives the shot its
        // start below and is not left behind.
        Destroy(temp.gameObject);
        // Recoil adds a random kick in the range minus recoil to plus recoil to the
        // smoothMouseLook totals. Those are running sums, so the kick stays until the player moves
        // the mouse back.
        neck.GetComponent<smoothMouseLook>().rotationY += Random.Range(-temps[currentWeapon].equipable.recoilY, temps[currentWeapon].equipable.recoilY);
        GetComponent<smoothMouseLook>().rotationX += Random.Range(-temps[currentWeapon].equipable.recoilX, temps[currentWeapon].equipable.recoilX);
        // The default start is 2 units ahead of the camera; a firePoint on the weapon model
        // replaces it below.
        temp.position = GameObject.FindGameObjectWithTag("MainCamera").transform.position + GameObject.FindGameObjectWithTag("MainCamera").transform.forward * 2;
        temp.rotation = GameObject.FindGameObjectWithTag("MainCamera").transform.rotation;
        if (models[currentWeapon].GetComponentInChildren<firePoint>() != null)
        {
            temp = models[currentWeapon].GetComponentInChildren<firePoint>().transform;
        }
        // The projectile prefab is spawned by its asset name, so the name must match a prefab
        // Photon can load.
        GameObject projectile = PhotonNetwork.Instantiate(temps[currentWeapon].equipable.projectile.name, temp.position, temp.rotation);
        RaycastHit hit;
        // The ray starts 1 unit ahead of the camera. Aiming the projectile at the hit point makes
        // shots from the fire point meet the crosshair. With no hit, the projectile takes the
        // camera's rotation.
        if (Physics.Raycast(GameObject.FindGameObjectWithTag("MainCamera").transform.position + GameObject.FindGameObjectWithTag("MainCamera").transform.forward, GameObject.FindGameObjectWithTag("MainCamera").transform.forward, out hit))
        {

            projectile.transform.LookAt(hit.point);
            Debug.Log(hit.collider);
        }
        else
        {
            projectile.transform.rotation = GameObject.FindGameObjectWithTag("MainCamera").transform.rotation;
        }
    }

    /// <summary>
    /// Waits meleeDelay so the hit lines up with the swing animation. Then every collider within 3
    /// units along the view that has entityHealth gets a TakeDamage RPC, so one swing can hit
    /// several targets. Each hit object needs a PhotonView.
    /// </summary>
    IEnumerator SwingMelee()
    {
        GetComponent<Animator>().SetTrigger("fire");
        yield return new WaitForSeconds(temps[currentWeapon].equipable.meleeDelay);
        RaycastHit[] rayAll = Physics.RaycastAll(Camera.main.transform.position, Camera.main.transform.forward, 3);
        foreach (RaycastHit ray in rayAll)
        {
            if (ray.collider.gameObject.GetComponent<entityHealth>() != null)
            {
                ray.collider.gameObject.GetComponent<PhotonView>().RPC("TakeDamage", RpcTarget.AllBufferedViaServer, temps[currentWeapon].equipable.damage, ray.point);
            }
        }

    }

    [PunRPC]
    void RefreshModels(int current)
    {
        foreach (GameObject model in models)
        {
            model.SetActive(false);
        }
        foreach (GameObject leftModel in leftModels)
        {
            leftModel.SetActive(false);
        }
        models[current].SetActive(true);
        leftModels[current].SetActive(true);
        currentWeapon = current;
        GetComponent<Animator>().SetInteger("weaponID", current);
        GetComponent<Animator>().SetTrigger("equip");

    }

    
    public void DropWeapon()
    {
        if (currentWeapon != 0)
        {
            // The dropped item takes the weapon id and spawns one unit in front of the player.
            PhotonNetwork.Instantiate("DroppedItem", transform.position + transform.forward, transform.rotation).GetComponent<droppedItem>().currentId = currentWeapon;
            currentWeapon = 0;
            currentAmmo = 0;
            GetComponent<PhotonView>().RPC("RefreshModels", RpcTarget.AllBuffered,currentWeapon);
        }
    }

    /// <summary>
    /// Drops any held weapon first so it is not lost. Ammo is left as it is, which is 0 after a
    /// drop, so the first click triggers a reload.
    /// </summary>
    public void PickupWeapon(weaponTemplate temp)
    {
        if (currentWeapon != 0)
        {
            DropWeapon();
        }
        currentWeapon = temp.weaponID;
        GetComponent<PhotonView>().RPC("RefreshModels", RpcTarget.AllBuffered, currentWeapon);
    }

    public void Reload()
    {
        // Clearing reloading is what lets the fire input work again.
        reloading = false;
        currentAmmo = temps[currentWeapon].equipable.clipSize;
    }
}
