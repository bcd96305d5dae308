using UnityEngine;

public class menuTabManager : MonoBehaviour
{
    public GameObject[] tabs;
    public int currentTab = 0;

    /// <summary>
    /// Shows only tabs[tab] and hides the others; tab must be a valid index.
    /// </summary>
    public void ChangeTab(int tab)
    {
        foreach (GameObject g in tabs)
        {
            g.SetActive(false);
        }

        tabs[tab].SetActive(true);
        currentTab = tab;
    }
   

    // Start is called before the first frame update
    void Start()
    {
        // Applies the starting tab so only one tab is visible at launch.
        ChangeTab(currentTab);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
