/*
 * Drives the Photon lobby menu. It connects to the master server while the loading tab is shown,
 * joins the default lobby, and then lists, hosts and joins rooms. Hosting sets the room size,
 * visibility and a fixed map property. Joining spawns a networked client object and loads that
 * map, and creating a room also spawns the local server object.
 */
using Photon.Pun;
using Photon.Realtime;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class networkMatchManager : MonoBehaviourPunCallbacks
{
   

    public GameObject loadingTab;

    public GameObject listingPrefab;
    public GameObject listingPrefabParent;

    public GameObject client;
    public GameObject server;

    public GameObject reconnectScreen;

    [System.Serializable]
    public class hostingMenuUi
    {
        public Slider maxPlayers;

        public InputField nameOfServer;

        public Dropdown map;

        public Toggle visible;
    }

    public hostingMenuUi hostingUi;
    private void Update()
    {
        // Shows the current Photon client state as text on the loading tab every frame.
        loadingTab.GetComponent<Text>().text = PhotonNetwork.NetworkClientState.ToString();

        // keepTrying is local and starts false each frame, so ConnectToMaster is called on every
        // frame the loading tab is active.
        bool keepTrying = false;
        if(loadingTab.active == true && keepTrying == false)
        {
            ConnectToMaster();

            keepTrying = true;
        }
    }
    private void Start()
    {
       
        // Sends up to 60 packages a second and serializes observed views 30 times a second.
        PhotonNetwork.SendRate = 60;
        PhotonNetwork.SerializationRate = 30;
        SceneManager.sceneLoaded += OnSceneFinishedLoaded;
        
    }

    private void OnGUI()
    {

    }

    private void OnSceneFinishedLoaded(Scene scn, LoadSceneMode mode)
    {
    }

    public void ConnectToMaster()
    {
       
        PhotonNetwork.ConnectUsingSettings();
    }

    public void Host()
    {

       
        RoomOptions opt = new RoomOptions();
        // The slider value is truncated when cast to a byte, so 7.8 becomes 7.
        opt.MaxPlayers = (byte)hostingUi.maxPlayers.value;
        opt.IsVisible = hostingUi.visible.isOn;
        // The map goes with the request, so the room has it when OnJoinedRoom reads it.
        opt.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable() { { "mapSelected", "DevWorld" } };
 
        PhotonNetwork.CreateRoom(hostingUi.nameOfServer.text, opt, PhotonNetwork.CurrentLobby);
        Debug.Log("Created Room");
    }

    public void Join(string roomName)
    {
       PhotonNetwork.JoinRoom(roomName);
    }

    public void Refresh()
    {
        // Asks for the lobby's room list; the results arrive through OnRoomListUpdate.
        PhotonNetwork.GetCustomRoomList(PhotonNetwork.CurrentLobby, string.Empty);
    }

    public override void OnCreatedRoom()
    {
        base.OnCreatedRoom();

        Instantiate(server);
    }

    public override void OnRoomListUpdate(List<RoomInfo> roomList)
    {
        base.OnRoomListUpdate(roomList);

        Debug.Log(roomList);

        foreach(RoomInfo info in roomList)
        {
            Debug.Log(info);
            // An update replaces the room's old row, and a room that is no longer listed loses it.
            foreach (serverListing old in listingPrefabParent.GetComponentsInChildren<serverListing>())
            {
                if (old.name == info.Name) { Destroy(old.gameObject); }
            }
            if (info.RemovedFromList) { continue; }
            // Each row is parented under listingPrefabParent. It shows the name, player count and
            // capacity, plus this client's own ping to the server rather than the room's.
            GameObject spawned = Instantiate(listingPrefab, listingPrefabParent.transform.position, listingPrefabParent.transform.rotation);
            spawned.transform.SetParent(listingPrefabParent.transform);
            spawned.GetComponent<serverListing>().name = info.Name;
            spawned.GetComponent<serverListing>().players = info.PlayerCount.ToString();
            spawned.GetComponent<serverListing>().max = info.MaxPlayers.ToString();
            spawned.GetComponent<serverListing>().ping = PhotonNetwork.GetPing().ToString();
        }
    }

    void NonMasterLoadedScene()
    {
    }

    public override void OnConnectedToMaster()
    {
        base.OnConnectedToMaster();

            Debug.Log("Joined Lobby");
            // Joining the lobby is what makes room list updates arrive.
            PhotonNetwork.JoinLobby();

       
    }

    public override void OnDisconnected(DisconnectCause cause)
    {
        Instantiate(reconnectScreen);
    }

    public override void OnJoinedRoom()
    {
        base.OnJoinedRoom();

        

        object map;
        // In a room without mapSelected, map stays null and the LoadLevel call below throws.
        PhotonNetwork.CurrentRoom.CustomProperties.TryGetValue("mapSelected", out map);
        Debug.Log(map);

        // Spawns the networked client prefab named "Connected Client" before the map scene loads.
        PhotonNetwork.Instantiate("Connected Client", Vector3.zero, Quaternion.identity);

        PhotonNetwork.LoadLevel(map.ToString());
    }

    public override void OnJoinedLobby()
    {
        base.OnJoinedLobby();

        // Needs a menuTabManager on this object; it switches the menu to the first tab.
        this.GetComponent<menuTabManager>().ChangeTab(0);
    }


}
