/*
 * Three world types valued 4, 8 and 16, each double the previous.
 */
namespace Photon.Pun.Demo.Procedural
{
using UnityEngine;

public enum WorldType
{
    Flat = 4,
    Standard = 8,
    Mountain = 16,
}
}
