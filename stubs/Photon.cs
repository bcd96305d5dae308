// Stand-in for Photon PUN 2 (Photon.Pun, Photon.Realtime, ExitGames.Client.Photon): one local
// client and an in-process server that holds the rooms. The server's answers arrive on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// ExitGames' Hashtable gives null for a missing key; this one, a plain Dictionary, throws
    /// KeyNotFoundException.
    /// </summary>
    public class Hashtable : Dictionary<object, object> { }
}

namespace Photon.Realtime
{
    public enum ClientState { PeerCreated, ConnectingToMasterServer, ConnectedToMasterServer, JoiningLobby, JoinedLobby, Joining, Joined, Disconnected }
    public enum DisconnectCause { DisconnectByClientLogic }

    public class TypedLobby { }

    public class RoomOptions
    {
        public byte MaxPlayers;
        public bool IsVisible = true;
        public Hashtable CustomRoomProperties;
    }

    public class RoomInfo
    {
        public string Name { get; internal set; }
        public int PlayerCount { get; internal set; }
        public byte MaxPlayers { get; internal set; }
        public bool IsVisible { get; internal set; }
        /// <summary>Set in a lobby's list for a room that is no longer listed; here, one that is full.</summary>
        public bool RemovedFromList => MaxPlayers != 0 && PlayerCount >= MaxPlayers;
        public Hashtable CustomProperties { get; } = new Hashtable();
    }

    public class Room : RoomInfo
    {
        internal int masterActor = 1;
        /// <summary>
        /// Values are copied at once, with no server round trip and no OnRoomPropertiesUpdate. A
        /// null value is stored, whereas PUN removes that key.
        /// </summary>
        public void SetCustomProperties(Hashtable propertiesToSet)
        {
            foreach (KeyValuePair<object, object> p in propertiesToSet) CustomProperties[p.Key] = p.Value;
        }
    }

    /// <summary>The stand-in server's rooms, shared by every client.</summary>
    public static class PhotonServer
    {
        internal static readonly List<Room> rooms = new List<Room>();
        /// <summary>A room that another player made and is in, with the map property a hosting client sets.</summary>
        public static Room AddRoom(string name, byte maxPlayers, bool visible, string map)
        {
            Room room = new Room { Name = name, MaxPlayers = maxPlayers, IsVisible = visible, PlayerCount = 1 };
            room.CustomProperties["mapSelected"] = map;
            rooms.Add(room);
            return room;
        }
    }
}

namespace Photon.Pun
{
    [AttributeUsage(AttributeTargets.Method)]
    public class PunRPC : Attribute { }

    public enum RpcTarget { AllBuffered, AllBufferedViaServer }

    public struct PhotonMessageInfo { }

    public interface IPunObservable
    {
        void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
    }

    public class PhotonStream
    {
        readonly List<object> data;
        int read;
        public PhotonStream(bool write, object[] incomingData)
        {
            IsWriting = write;
            data = new List<object>(incomingData ?? new object[0]);
        }
        public bool IsWriting { get; }
        public object ReceiveNext() => data[read++];
        public void Serialize(ref Quaternion obj)
        {
            if (IsWriting) data.Add(obj);
            else obj = (Quaternion)ReceiveNext();
        }
        public object[] ToArray() => data.ToArray();
    }

    public class PhotonView : MonoBehaviour
    {
        /// <summary>The owning player's actor number; 0 for a room object, which the master client controls.</summary>
        public int OwnerActorNr;
        public bool IsMine => PhotonNetwork.CurrentRoom != null && (OwnerActorNr == PhotonNetwork.LocalActor || OwnerActorNr == 0 && PhotonNetwork.IsMasterClient);

        /// <summary>Every target is the one local client: each [PunRPC] method of that name on this object runs.</summary>
        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            // The target is ignored: the method runs at once on this client only, whereas PUN also
            // sends it to the other clients in the room.
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
            {
                MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m != null && m.IsDefined(typeof(PunRPC))) m.Invoke(b, parameters);
            }
        }

        /// <summary>Has each observed script under this view write to, or read from, the stream.</summary>
        public void Serialize(PhotonStream stream)
        {
            foreach (IPunObservable observed in GetComponentsInChildren<IPunObservable>()) observed.OnPhotonSerializeView(stream, new PhotonMessageInfo());
        }
    }

    public class MonoBehaviourPunCallbacks : MonoBehaviour
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedLobby() { }
        public virtual void OnRoomListUpdate(List<RoomInfo> roomList) { }
        public virtual void OnCreatedRoom() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnDisconnected(DisconnectCause cause) { }
    }

    public static class PhotonNetwork
    {
        static readonly Queue<Action> answers = new Queue<Action>();
        /// <summary>The prefabs that Instantiate finds by name, as PUN's Resources folder would hold them.</summary>
        public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
        /// <summary>
        /// PUN starts SendRate at 30 and SerializationRate at 10 per second; these fields start at
        /// 0 and change nothing.
        /// </summary>
        public static int SendRate, SerializationRate;
        public static ClientState NetworkClientState { get; private set; }
        public static TypedLobby CurrentLobby { get; private set; }
        public static Room CurrentRoom { get; private set; }
        internal static int LocalActor;
        public static bool IsMasterClient => CurrentRoom != null && CurrentRoom.masterActor == LocalActor;

        static void Answer(Action answer) => answers.Enqueue(answer);
        static void Call(Action<MonoBehaviourPunCallbacks> callback)
        {
            foreach (MonoBehaviourPunCallbacks c in UnityEngine.Object.FindObjectsOfType<MonoBehaviourPunCallbacks>().Where(c => c.enabled)) callback(c);
        }
        static List<RoomInfo> VisibleRooms() => PhotonServer.rooms.Where(r => r.IsVisible).Cast<RoomInfo>().ToList();

        /// <summary>Delivers the server's answers to the requests made before this frame.</summary>
        internal static void Dispatch()
        {
            for (int n = answers.Count; n > 0; n--) answers.Dequeue()();
        }

        public static bool ConnectUsingSettings()
        {
            if (NetworkClientState != ClientState.PeerCreated && NetworkClientState != ClientState.Disconnected) return false;
            NetworkClientState = ClientState.ConnectingToMasterServer;
            Answer(() => { NetworkClientState = ClientState.ConnectedToMasterServer; Call(c => c.OnConnectedToMaster()); });
            return true;
        }

        public static bool JoinLobby()
        {
            // There is no state check: PUN's JoinLobby returns false unless connected to the
            // master server, but this one always queues the answer.
            NetworkClientState = ClientState.JoiningLobby;
            Answer(() =>
            {
                CurrentLobby = new TypedLobby();
                NetworkClientState = ClientState.JoinedLobby;
                Call(c => c.OnJoinedLobby());
                Call(c => c.OnRoomListUpdate(VisibleRooms()));
            });
            return true;
        }

        public static bool GetCustomRoomList(TypedLobby typedLobby, string sqlLobbyFilter)
        {
            Answer(() => Call(c => c.OnRoomListUpdate(VisibleRooms())));
            return true;
        }

        public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
        {
            // A taken name returns false at once, whereas PUN sends the request and reports the
            // failure through OnCreateRoomFailed.
            if (PhotonServer.rooms.Any(r => r.Name == roomName)) return false;
            Room room = new Room { Name = roomName, MaxPlayers = roomOptions.MaxPlayers, IsVisible = roomOptions.IsVisible, PlayerCount = 1 };
            if (roomOptions.CustomRoomProperties != null) room.SetCustomProperties(roomOptions.CustomRoomProperties);
            NetworkClientState = ClientState.Joining;
            Answer(() =>
            {
                PhotonServer.rooms.Add(room);
                Enter(room);
                Call(c => c.OnCreatedRoom());
                Call(c => c.OnJoinedRoom());
            });
            return true;
        }

        public static bool JoinRoom(string roomName)
        {
            Room room = PhotonServer.rooms.FirstOrDefault(r => r.Name == roomName);
            // A missing or full room returns false at once, whereas PUN reports that through
            // OnJoinRoomFailed.
            if (room == null || room.MaxPlayers != 0 && room.PlayerCount >= room.MaxPlayers) return false;
            NetworkClientState = ClientState.Joining;
            Answer(() =>
            {
                room.PlayerCount++;
                Enter(room);
                Call(c => c.OnJoinedRoom());
            });
            return true;
        }

        static void Enter(Room room)
        {
            CurrentRoom = room;
            LocalActor = room.PlayerCount;
            NetworkClientState = ClientState.Joined;
        }

        public static void Disconnect()
        {
            Answer(() =>
            {
                if (CurrentRoom != null) CurrentRoom.PlayerCount--;
                CurrentRoom = null;
                CurrentLobby = null;
                NetworkClientState = ClientState.Disconnected;
                Call(c => c.OnDisconnected(DisconnectCause.DisconnectByClientLogic));
            });
        }

        /// <summary>The round trip to the in-process server, in milliseconds.</summary>
        public static int GetPing() => 0;

        public static void LoadLevel(string levelName) => SceneManager.LoadScene(levelName);

        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation) => Spawn(prefabName, position, rotation, LocalActor);
        public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation) => Spawn(prefabName, position, rotation, 0);
        static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, int owner)
        {
            // A name not in Prefabs throws KeyNotFoundException, and the object spawns even
            // outside a room; PUN logs an error and returns null in both cases.
            GameObject g = UnityEngine.Object.Instantiate(Prefabs[prefabName], position, rotation);
            g.GetComponent<PhotonView>().OwnerActorNr = owner;
            return g;
        }

        /// <summary>Refused, as in PUN, unless this client controls the object.</summary>
        public static void Destroy(GameObject targetGo)
        {
            if (targetGo.GetComponent<PhotonView>().IsMine) UnityEngine.Object.Destroy(targetGo);
            else Debug.LogError("PhotonNetwork.Destroy refused: this client does not control " + targetGo.name);
        }

        internal static void Reset()
        {
            answers.Clear();
            Prefabs.Clear();
            PhotonServer.rooms.Clear();
            NetworkClientState = ClientState.PeerCreated;
            CurrentLobby = null;
            CurrentRoom = null;
            LocalActor = 0;
        }
    }
}
