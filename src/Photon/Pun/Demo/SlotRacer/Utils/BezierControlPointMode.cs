/*
 * Three control point modes, Free, Aligned and Mirrored, numbered zero to two.
 */
namespace Photon.Pun.Demo.SlotRacer.Utils
{
using UnityEngine;

public enum BezierControlPointMode
{
    Free,

    Aligned,

    Mirrored
};
}
