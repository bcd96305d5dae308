using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// One row in the server list: the room's name, players, max players and ping.
/// </summary>
public class serverListing : MonoBehaviour
{
    public string name;
    public string players;
    public string max;
    public string ping;
    public GameObject[] textObjs;
    // Start is called before the first frame update
    void Start()
    {
        textObjs[0].GetComponent<Text>().text = name;
        textObjs[1].GetComponent<Text>().text = players; 
        textObjs[2].GetComponent<Text>().text = max;
        textObjs[3].GetComponent<Text>().text = ping;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnClicked(){
        // The room is joined by its name.
        GetComponentInParent<networkMatchManager>().Join(name);
    }
}
