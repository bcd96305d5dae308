/*
 * Four world sizes valued 16 to 128, each double the one before.
 */
namespace Photon.Pun.Demo.Procedural
{
using UnityEngine;

public enum WorldSize
{
    Tiny = 16,
    Small = 32,
    Medium = 64,
    Large = 128,
}
}
