/*
 * Sets the winter flag on any biomeDetector whose collider enters this trigger volume and clears
 * it when that collider leaves. Both happen only when currentBiome is Winter; other biome values
 * change nothing. biomeDetector then mirrors the flag onto its winter object every frame.
 */
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

public class biomeTrigger : MonoBehaviour
{
    public biome currentBiome;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.GetComponent<biomeDetector>() != null)
        {
            if(currentBiome == biome.Winter)
            {
                other.gameObject.GetComponent<biomeDetector>().winter = true;
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.GetComponent<biomeDetector>() != null)
        {
            if (currentBiome == biome.Winter)
            {
                other.gameObject.GetComponent<biomeDetector>().winter = false;
            }
        }
    }
}
