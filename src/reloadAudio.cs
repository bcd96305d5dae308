/*
 * Plays a clip at this object's position through a temporary 3D AudioSource with random pitch,
 * removed after the clip's length.
 */
using UnityEngine;

public class reloadAudio : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayReloadAudio(AudioClip clip)
    {
        GameObject temp = new GameObject();
        temp.AddComponent<AudioSource>();
        temp.GetComponent<AudioSource>().clip = clip;
        temp.GetComponent<AudioSource>().pitch = Random.Range(.75f, 1.25f);
        temp.GetComponent<AudioSource>().spatialBlend = 1f;
        temp.GetComponent<AudioSource>().minDistance = 1;
        temp.GetComponent<AudioSource>().maxDistance = 100;
        // Both the template object and the copy made below carry this timer, so each is destroyed
        // clip.length seconds after it starts.
        temp.AddComponent<WaitTillDestory>().seconds = clip.length;
        Instantiate(temp, transform.position, transform.rotation);
    }
}
