using UnityEngine;

[RequireComponent(typeof(reloadAudio))]

public class playReloadAudio : MonoBehaviour
{
    public AudioClip clip;
    /// <summary>
    /// Plays the clip through reloadAudio as soon as the object is created.
    /// </summary>
    private void Awake()
    {
        gameObject.GetComponent<reloadAudio>().PlayReloadAudio(clip);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
