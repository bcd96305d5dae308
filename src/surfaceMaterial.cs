using UnityEngine;

/// <summary>
/// Surface types, for example to choose footstep sounds.
/// </summary>
public enum surfaceMaterial
{
    concrete,
    wood,
    grass,
    metal,
    dirt,
    water
}
