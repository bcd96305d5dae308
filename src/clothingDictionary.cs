/*
 * Holds clothing templates that clothingManager looks up by the numeric ID from its RPC.
 */
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

public class clothingDictionary : MonoBehaviour
{
    [SerializeField]
    public clothingTemplate[] dictionary;
}
