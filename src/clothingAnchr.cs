/*
 * Marks a child object as the attach point for one ClothingAnchor value.
 */
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

public class clothingAnchr : MonoBehaviour
{
    public ClothingAnchor anchor;
    
}
