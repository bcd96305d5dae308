/*
 * Asset describing one clothing item: its slot, display name, the prefab to instantiate and the ID
 * sent over the network.
 */
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

[CreateAssetMenu]
public class clothingTemplate : ScriptableObject
{
    public clothingSlot slot;
    public string itemName;
    public GameObject prefab;

    public int clothingID;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

}
