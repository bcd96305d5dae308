using UnityEngine;

/// <summary>
/// Kinds of map biome; Winter is the only one.
/// </summary>
public enum biome
{
    Winter
}
