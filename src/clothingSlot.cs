/*
 * Four clothing slot values, head through boots, numbered zero to three.
 */
using UnityEngine;

public enum clothingSlot
{
    head,
    body,
    pants,
    boots
}
