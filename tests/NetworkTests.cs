/*
 * Follows login through the Photon connection into the lobby, then hosting, joining, refreshing
 * the room list, a dropped connection, and which objects only the master keeps. Rooms are preset
 * on PhotonServer before logging in, and the tests read Photon's client state, current room and
 * active scene.
 */
using System.Linq;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class NetworkTests
{
    /// <summary>
    /// Each listing's text fields are joined with spaces, giving rows such as "Open Field 1 8 0":
    /// name, players, maximum and ping.
    /// </summary>
    static string[] Rows() => Object.FindObjectsOfType<serverListing>().Select(l => string.Join(" ", l.textObjs.Select(t => t.GetComponent<Text>().text))).ToArray();

    [Fact]
    public void LogInConnectsShowingTheStateThenJoinsTheLobbyOnce()
    {
        Play.Start();
        PhotonServer.AddRoom("Open Field", 8, true, "DevWorld");
        Play.Run("wait 3", "set user alice", "set pass wonderland", "click Acceptbutton");
        // The connecting label is read once per frame for eight frames so that a passing state
        // such as JoiningLobby is caught, not only the last one.
        string[] shown = Enumerable.Range(0, 8).Select(_ => { Play.Run("wait"); return Play.Find("connecting").GetComponent<Text>().text; }).ToArray();
        Assert.Contains("JoiningLobby", shown);
        Assert.Equal(ClientState.JoinedLobby, PhotonNetwork.NetworkClientState);
        Assert.Equal(0, Object.FindObjectOfType<menuTabManager>().currentTab);
        Assert.Single(Rows());
    }

    [Fact]
    public void HostMakesTheRoomFromTheFormAndLoadsDevWorldKeepingTheClient()
    {
        Play.LogIn();
        // One frame after Host a server object exists; two frames later the room and the DevWorld
        // scene are ready.
        Play.Run("set nameOfServer Base", "set maxPlayers 6", "set visible false", "click Host", "wait");
        Assert.NotNull(Object.FindObjectOfType<server>());
        Play.Run("wait 2");
        Room room = PhotonNetwork.CurrentRoom;
        // The form's name, maximum of 6 and hidden flag reach the room, and the mapSelected
        // property holds DevWorld.
        Assert.Equal(("Base", 6, false, "DevWorld"), (room.Name, (int)room.MaxPlayers, room.IsVisible, room.CustomProperties["mapSelected"]));
        Assert.True(PhotonNetwork.IsMasterClient);
        Assert.Equal("DevWorld", SceneManager.GetActiveScene().name);
        Assert.True(Object.FindObjectOfType<spawnPlayer>().GetComponent<PhotonView>().IsMine);
    }

    [Fact]
    public void LobbyAndRefreshListEachVisibleRoomWithNamePlayersMaxAndPing()
    {
        Play.LogIn("Open Field", "Hidden");
        // Hidden was added as not visible and is left out; Open Field shows 1 of 8 players at ping
        // 0.
        Assert.Equal(new[] { "Open Field 1 8 0" }, Rows());
        PhotonServer.AddRoom("Full", 1, true, "DevWorld");
        Play.Run("click Refresh", "wait 2");
        // Full, with room for just 1 player, is added before Refresh and still is not listed after
        // it.
        Assert.Equal(new[] { "Open Field 1 8 0" }, Rows());
    }

    [Fact]
    public void ClickingARowJoinsThatRoomAsAClientThatIsNotMaster()
    {
        Play.LogIn("Open Field");
        Play.Run("click OnClicked", "wait 3");
        // Joining brings the player count to 2, the host plus this client.
        Assert.Equal(("Open Field", 2), (PhotonNetwork.CurrentRoom.Name, PhotonNetwork.CurrentRoom.PlayerCount));
        Assert.False(PhotonNetwork.IsMasterClient);
        Assert.Equal("DevWorld", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DroppedConnectionShowsTheReconnectScreen()
    {
        Play.LogIn();
        PhotonNetwork.Disconnect();
        Play.Run("wait");
        Assert.Equal("Connection lost", Object.FindObjectsOfType<Text>().Last().text);
    }

    [Fact]
    public void MasterBuildsTheRoomObjectAndKeepsHostToolsOthersDoNot()
    {
        Play.HostGame();
        Assert.Null(Object.FindObjectOfType<buildingManager>());
        // Owner actor 0 marks the building as a room object rather than one owned by a player.
        Assert.Equal(0, Play.Find("Building(Clone)").GetComponent<PhotonView>().OwnerActorNr);
        Assert.True(Play.Find("host tools").activeSelf);

        // A second LogIn starts over and joins the same room as a client, where no building is
        // made and host tools stay hidden.
        Play.LogIn("Open Field");
        Play.Run("click Join Open Field", "wait 3");
        Assert.Null(Object.FindObjectOfType<buildingManager>());
        Assert.DoesNotContain(Engine.SceneObjects, g => g.name == "Building(Clone)");
        Assert.False(Play.Find("host tools").activeSelf);
    }
}
