/*
 * Asset that holds footstep clips for each surface, landing clips indexed by surface order, a jump
 * clip and a movement effect, all read by footstepCycle.
 */
using Photon.Pun;
using UnityEngine;

[CreateAssetMenu]

//sound handler

public class footstepPack : ScriptableObject 
{
    public AudioClip[] concrete;
    public AudioClip[] grass;
    public AudioClip[] dirt;
    public AudioClip[] wood;
    public AudioClip[] metal;
    public AudioClip[] water;

    public AudioClip[] landSound;

    public GameObject MoveFX;
    public AudioClip jump;

    void Start()
    {
        
    }

    void Update()
    {
       
    }
}
