/*
 * Three cluster sizes valued 4, 16 and 64, each four times the last.
 */
namespace Photon.Pun.Demo.Procedural
{
using UnityEngine;

public enum ClusterSize
{
    Small = 4,
    Medium = 16,
    Large = 64,
}
}
