/*
 * Plays footstep, jump and landing sounds that depend on the surface underfoot. FootStep and
 * LandSound cast a ray down from this object and read the footstepMaterial on whatever it hits.
 * They then pick clips for that surface from the shared footstepPack. Each sound plays through the
 * reloadAudio component on this same object, and no sound plays if nothing is hit in range or the
 * hit lacks a footstepMaterial.
 */
using Photon.Pun;
using UnityEngine;

//handler for footsteps

public class footstepCycle : MonoBehaviour
{

    /// <summary>
    /// When set, the thong clip is layered on top of each footstep.
    /// </summary>
    public bool isFrankie = false;
    public footstepPack footsteps;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    

    public void FootStep()
    {
        RaycastHit groundOn;
        // Looks for ground up to 2 units below this object, along its local down axis.
        if(Physics.Raycast(transform.position, -transform.up, out groundOn, 2))
        {
            if (groundOn.collider.GetComponent<footstepMaterial>() != null)
            {
                // The movement effect spawns on any tagged surface, before the sound is chosen.
                SpawnObj(footsteps.MoveFX);

                //concrete
                if (groundOn.collider.GetComponent<footstepMaterial>().material == surfaceMaterial.concrete)
                {
                    // With int arguments Random.Range excludes the upper bound, so any index from
                    // 0 to Length-1 can be picked. Each surface array must hold at least one clip.
                    SpawnSound(footsteps.concrete[UnityEngine.Random.Range(0, footsteps.concrete.Length)]);
                }

                //wood
                if (groundOn.collider.GetComponent<footstepMaterial>().material == surfaceMaterial.wood)
                {
                    SpawnSound(footsteps.wood[UnityEngine.Random.Range(0, footsteps.wood.Length)]);
                }

                //grass
                if (groundOn.collider.GetComponent<footstepMaterial>().material == surfaceMaterial.grass)
                {
                    SpawnSound(footsteps.grass[UnityEngine.Random.Range(0, footsteps.grass.Length)]);
                }

                //dirt
                if (groundOn.collider.GetComponent<footstepMaterial>().material == surfaceMaterial.dirt)
                {
                    SpawnSound(footsteps.dirt[UnityEngine.Random.Range(0, footsteps.dirt.Length)]);
                }

                //metal
                if (groundOn.collider.GetComponent<footstepMaterial>().material == surfaceMaterial.metal)
                {
                    SpawnSound(footsteps.metal[UnityEngine.Random.Range(0, footsteps.metal.Length)]);
                }

                //water
                if (groundOn.collider.GetComponent<footstepMaterial>().material == surfaceMaterial.water)
                {
                    SpawnSound(footsteps.water[UnityEngine.Random.Range(0, footsteps.water.Length)]);
                }


                if (isFrankie)
                {
                    GameObject frankieObject = new GameObject();
                    frankieObject.AddComponent<AudioSource>();
                    frankieObject.GetComponent<AudioSource>().clip = thong;
                    frankieObject.GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;
                    frankieObject.GetComponent<AudioSource>().volume = 1f;
                    // The extra clip plays at a random pitch between 0.75 and 1.25, at full volume
                    // and fully 3D.
                    frankieObject.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.75f, 1.25f);
                    frankieObject.GetComponent<AudioSource>().spatialBlend = 1f;
                    frankieObject.GetComponent<AudioSource>().maxDistance = 100;
                    frankieObject.AddComponent<WaitTillDestory>().seconds = 5f;

                    // The sound plays from a copy placed at this object's position and rotation.
                    Instantiate(frankieObject, transform.position, transform.rotation);

                }
            }
        }
    }

    public void JumpSound()
    {
        // The jump clip does not depend on the surface and needs no ground hit.
        SpawnSound(footsteps.jump);
    }

    public AudioClip thong;
    public void LandSound()
    {
        RaycastHit groundOn;
        // Landing uses a longer 3-unit ray and one fixed clip per surface. So landSound needs at
        // least six entries, in the order concrete, wood, grass, dirt, metal, water.
        if (Physics.Raycast(transform.position, -transform.up, out groundOn, 3))
        {
            if (groundOn.collider.GetComponent<footstepMaterial>() != null)
            {
                //concrete
                if (groundOn.collider.GetComponent<footstepMaterial>().material == surfaceMaterial.concrete)
                {
                    SpawnSound(footsteps.landSound[0]);
                }

                //wood
                if (groundOn.collider.GetComponent<footstepMaterial>().material == surfaceMaterial.wood)
                {
                    SpawnSound(footsteps.landSound[1]);
                }

                //grass
                if (groundOn.collider.GetComponent<footstepMaterial>().material == surfaceMaterial.grass)
                {
                    SpawnSound(footsteps.landSound[2]);
                }

                //dirt
                if (groundOn.collider.GetComponent<footstepMaterial>().material == surfaceMaterial.dirt)
                {
                    SpawnSound(footsteps.landSound[3]);
                }

                //metal
                if (groundOn.collider.GetComponent<footstepMaterial>().material == surfaceMaterial.metal)
                {
                    SpawnSound(footsteps.landSound[4]);
                }

                //water
                if (groundOn.collider.GetComponent<footstepMaterial>().material == surfaceMaterial.water)
                {
                    SpawnSound(footsteps.landSound[5]);
                }

            }
        }
    }

    void SpawnObj(GameObject prefab)
    {
        // Places the effect 0.9 units below the pivot, facing straight down.
        var obj = Instantiate(prefab, transform.position + -transform.up * 0.9f, transform.rotation);
        obj.transform.forward = Vector3.down;
    }

    public void SpawnSound(AudioClip clip)
    {
        // Relies on a reloadAudio component on this same object to play the clip.
        gameObject.GetComponent<reloadAudio>().PlayReloadAudio(clip);
    }
}
