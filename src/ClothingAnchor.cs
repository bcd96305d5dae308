/*
 * Declares ten named anchor values, numbered zero to nine in order.
 */
using UnityEngine;

public enum ClothingAnchor
{
    h,
    b,
    lLeg,
    llLeg,
    rLeg,
    rrLeg,
    l,
    ll,
    r,
    rr
}
