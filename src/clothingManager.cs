/*
 * Keeps a player's four clothing slots in step across the network and builds the matching clothing
 * objects on each client. On Start, the owning client sends each slot's clothingID in a buffered
 * RPC. Every client then maps the IDs back to templates through the clothingDictionary on the same
 * object. It removes existing clothingPart components and instantiates each non-null slot's
 * prefab, moving its clothingPart objects onto the matching clothingAnchr children found by
 * GetAnchor.
 */
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

public class clothingManager : MonoBehaviour
{
    [System.Serializable]
    public class clothingSelection
    {
        public clothingTemplate head;
        public clothingTemplate body;
        public clothingTemplate pants;
        public clothingTemplate feet;
    }
    public clothingSelection currentSelection = new clothingSelection();


    void Start()
    {
        // Only the owner broadcasts; otherwise every client would send its own copy of the
        // selection.
        if (!GetComponent<PhotonView>().IsMine)
        { return; }

        // All four slots must be assigned before this runs, since clothingID is read from each
        // one.
        GetComponent<PhotonView>().RPC("UpdateSelection", RpcTarget.AllBuffered, 
            currentSelection.head.clothingID, 
            currentSelection.body.clothingID, 
            currentSelection.pants.clothingID, 
            currentSelection.feet.clothingID);
    }

    void Update()
    {
        
    }

    [PunRPC]
    void UpdateSelection(int h, int b, int p, int f)
    {
        clothingSelection updatingSelection = new clothingSelection();
        // Each ID indexes dictionary directly, so ID 2 selects dictionary[2], and an ID outside
        // the array throws.
        updatingSelection.head = GetComponent<clothingDictionary>().dictionary[h];
        updatingSelection.body = GetComponent<clothingDictionary>().dictionary[b];
        updatingSelection.pants = GetComponent<clothingDictionary>().dictionary[p];
        updatingSelection.feet = GetComponent<clothingDictionary>().dictionary[f];

        foreach (clothingPart cp in GetComponentsInChildren<clothingPart>())
        {
            Destroy(cp);
        }

        if (updatingSelection.head != null)
        {
            GameObject head = Instantiate(updatingSelection.head.prefab);
            foreach (clothingPart cp in head.GetComponentsInChildren<clothingPart>())
            {
                // Each part goes under the anchor named by its anchor value and is moved to that
                // anchor's position, while its world rotation is kept.
                cp.transform.SetParent(GetAnchor(cp.anchor).transform);
                cp.transform.position = GetAnchor(cp.anchor).transform.position;
            }
        }
        if (updatingSelection.body != null)
        {
            GameObject body = Instantiate(updatingSelection.body.prefab);
            foreach (clothingPart cp in body.GetComponentsInChildren<clothingPart>())
            {
                cp.transform.SetParent(GetAnchor(cp.anchor).transform);
                cp.transform.position = GetAnchor(cp.anchor).transform.position;
            }
        }
        if (updatingSelection.pants != null)
        {
            GameObject pants = Instantiate(updatingSelection.pants.prefab);
            foreach (clothingPart cp in pants.GetComponentsInChildren<clothingPart>())
            {
                cp.transform.SetParent(GetAnchor(cp.anchor).transform);
                cp.transform.position = GetAnchor(cp.anchor).transform.position;
            }
        }
        if (updatingSelection.feet != null)
        {
            GameObject feet = Instantiate(updatingSelection.feet.prefab);
            foreach (clothingPart cp in feet.GetComponentsInChildren<clothingPart>())
            {
                cp.transform.SetParent(GetAnchor(cp.anchor).transform);
                cp.transform.position = GetAnchor(cp.anchor).transform.position;
            }
        }
    }

    /// <summary>
    /// Scans every clothingAnchr on this object and its children and returns the last one whose
    /// anchor matches pos, or null if none does.
    /// </summary>
    clothingAnchr GetAnchor(ClothingAnchor pos)
    {
        clothingAnchr chosen = null;

        foreach (clothingAnchr ca in GetComponentsInChildren<clothingAnchr>())
        {
            if (ca.anchor == pos)
            {
                chosen = ca;
            }
        }

        return chosen;
    }
}
