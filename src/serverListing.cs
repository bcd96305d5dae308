using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// One row in the server list. Index 2 of textObjs is never written, so the max value is never
/// shown.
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
