// The host's scenes and prefabs, built in code as the editor's scene and prefab files would hold
// them. Art is blank: empty objects and silent clips with a name and a length.
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>The footstep pack's move effect: a puff with its own sound.</summary>
    public static GameObject moveFX;

    /// <summary>Registers the scenes and prefabs and loads the Menu; the game's data comes from the account server at accountsUrl.</summary>
    public static void Start(string accountsUrl)
    {
        Engine.Reset();
        SceneManager.builders["Menu"] = () => Menu(accountsUrl);
        moveFX = Engine.Prefab("MoveFX", g => g.AddComponent<playReloadAudio>().clip = Clip("dust", 0.5f));
        PhotonNetwork.Prefabs["Explosion"] = Engine.Prefab("Explosion", g =>
        {
            AudioSource boom = g.AddComponent<AudioSource>();
            boom.clip = Clip("boom", 2);
            boom.playOnAwake = false;
            g.AddComponent<randomPitch>();
        });
        SceneManager.LoadScene("Menu");
        Engine.Frame();
    }

    public static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent.transform);
        return g;
    }

    /// <summary>The Menu: a root holding the tabs 0 room list, 1 hosting form, 2 start, 3 connecting, 4 login.</summary>
    static void Menu(string accountsUrl)
    {
        GameObject root = new GameObject("Menu");
        GameObject[] tabs = { Child(root, "room list"), Child(root, "hosting"), Child(root, "start"), Child(root, "connecting"), Child(root, "login") };
        tabs[3].AddComponent<Text>();
        menuTabManager menu = root.AddComponent<menuTabManager>();
        menu.tabs = tabs;
        menu.currentTab = 2;
        root.AddComponent<DataLoader>().serverUrl = accountsUrl;
        accountLoginManager login = root.AddComponent<accountLoginManager>();
        login.serverUrl = accountsUrl;
        login.user = Child(tabs[4], "user").AddComponent<InputField>();
        login.pass = Child(tabs[4], "pass").AddComponent<InputField>();
        login.info = Child(tabs[4], "info").AddComponent<Text>();
    }
}
