/*
 * Asset describing an item: its display name, id, use sound, effect amounts, and the weapon
 * template handed over on pickup.
 */
using Photon.Pun;
using UnityEngine;

[CreateAssetMenu]

public class itemTemplate : ScriptableObject
{
    public bool resource;
    public weaponTemplate equipable;

    public string hudName;
    public int itemID;
    public float FXheal, FXhunger, FXagility;
    public AudioClip useSound;

    public bool permanent;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
