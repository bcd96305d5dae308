/*
 * Spawns this client's player once the selected map is loaded. On the owner's copy, Start reads
 * the room's mapSelected property once. Update then waits for an active scene with that name,
 * loaded, and a Space press. SpawnPlayer networks a Player one unit above a random spawnPos and
 * links it back to this object.
 */
using System.Collections.Generic;
using Photon.Realtime;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;

public class spawnPlayer : MonoBehaviour
{
    // Start is called before the first frame update
    object map;
    void Start()
    {
        if (!GetComponent<PhotonView>().IsMine) { return; }
        PhotonNetwork.CurrentRoom.CustomProperties.TryGetValue("mapSelected", out map);
    }
    public bool spawned;
    public GameObject playerSpawned;
    // Update is called once per frame
    void Update()
    {
        if (!GetComponent<PhotonView>().IsMine) { return; }
        if (!spawned)
        {
            // map is still null if the room has no mapSelected property, and then ToString throws
            // here.
            if (SceneManager.GetActiveScene().name == map.ToString())
            {
                if (SceneManager.GetActiveScene().isLoaded && Input.GetKeyDown(KeyCode.Space))
                {
                    SpawnPlayer();
                }
            }
        }
    }
    void SpawnPlayer()
    {
        if (!spawned)
        {
            List<spawnPos> spawnPoints = new List<spawnPos>();
            foreach (spawnPos pos in FindObjectsOfType<spawnPos>())
            {
                spawnPoints.Add(pos);
            }
            // The integer Random.Range excludes its upper bound, so any spawn point can be chosen.
            // With none found, indexing throws.
            spawnPos chosen = spawnPoints[Random.Range(0, spawnPoints.Count)];
            GameObject player = PhotonNetwork.Instantiate("Player", chosen.transform.position + Vector3.up,  chosen.transform.rotation);
            // The link is set only on this client's instance, not sent over the network.
            player.GetComponent<playerMovement>().client = this.gameObject;
            spawned = true;
            playerSpawned = player;
        }
       
    }
}
