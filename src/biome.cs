/*
 * Declares a single biome value, Winter, which therefore equals zero.
 */
using UnityEngine;

public enum biome
{
    Winter
}
