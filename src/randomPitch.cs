using UnityEngine;

/// <summary>
/// Plays its sound once on start at a pitch between 0.9 and 1.1, so repeated sounds do not sound
/// the same.
/// </summary>
public class randomPitch : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<AudioSource>().pitch = Random.Range(.9f, 1.1f);
        GetComponent<AudioSource>().Play();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
