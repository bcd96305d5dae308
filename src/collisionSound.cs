/*
 * Plays soundFX through the reloadAudio component whenever this object's collider starts touching
 * another. RequireComponent makes sure that component exists.
 */
using Photon.Pun;
using UnityEngine;

[RequireComponent(typeof(reloadAudio))]
public class collisionSound : MonoBehaviour
{
    public AudioClip soundFX;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        GetComponent<reloadAudio>().PlayReloadAudio(soundFX);
    }

}
