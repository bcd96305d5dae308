using UnityEngine;

/// <summary>
/// Data for one weapon type. Its weaponID is the slot number in playerWeapon's arrays.
/// </summary>
[CreateAssetMenu]
public class weaponTemplate : ScriptableObject
{
    public string hudName;
    public int weaponID;
    public bool melee;
    public float meleeDelay;
    public float fireRate;
    public int clipSize;
    public float recoilX;
    public float recoilY;
    public float damage;
    public GameObject projectile;
    public itemTemplate itemTemp;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
