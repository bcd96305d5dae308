using UnityEngine;

/// <summary>
/// Marks a place where a player can spawn; spawnPlayer finds it by its type.
/// </summary>
public class spawnPos : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
