// Stand-in for the networking client: there is no server. Connecting joins the lobby at once, a
// random join finds no room, CreateRoom makes a room with this client alone as master. Host calls
// add and remove remote players; RPCs to Others reach nobody, as no other client runs here.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum PhotonTargets { All, Others, MasterClient }

public class PhotonPlayer
{
    public readonly int ID;
    public readonly bool isLocal;
    internal readonly List<GameObject> objects = new List<GameObject>();
    public PhotonPlayer(int id, bool isLocal) { ID = id; this.isLocal = isLocal; }
}

public class Room
{
    public string name;
    public bool open = true;
    public int playerCount => PhotonNetwork.players.Count;
}

public class PhotonStream { }

public class PhotonMessageInfo { }

public class PhotonView : MonoBehaviour
{
    public bool isMine;

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (target != PhotonTargets.Others) Engine.Send(gameObject, methodName, parameters);
    }
}

public static class PhotonNetwork
{
    internal static readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    static PhotonPlayer local;

    static PhotonNetwork() { Engine.OnReset += Disconnect; }

    public static bool connected { get; private set; }
    public static Room room { get; private set; }
    public static bool isMasterClient => room != null && players.FirstOrDefault() == local;

    public static bool ConnectUsingSettings(string gameVersion)
    {
        connected = true;
        Engine.Broadcast("OnJoinedLobby");
        return true;
    }

    public static bool JoinRandomRoom()
    {
        Engine.Broadcast("OnPhotonRandomJoinFailed");
        return true;
    }

    public static bool CreateRoom(string roomName)
    {
        room = new Room { name = roomName };
        players.Clear();
        players.Add(local = new PhotonPlayer(1, true));
        Engine.Broadcast("OnJoinedRoom");
        return true;
    }

    public static void Disconnect()
    {
        connected = false;
        room = null;
        players.Clear();
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group) =>
        Spawn(local, prefabName, position, rotation);

    static GameObject Spawn(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation)
    {
        var g = (GameObject)Object.Instantiate(Resources.Load(prefabName, typeof(GameObject)), position, rotation);
        foreach (PhotonView v in g.transform.GetComponentsInChildren(typeof(PhotonView))) v.isMine = owner.isLocal;
        owner.objects.Add(g);
        return g;
    }

    /// <summary>Host call: another player joins the room and its character appears here.</summary>
    public static PhotonPlayer AddRemotePlayer(string prefabName, Vector3 position)
    {
        var p = new PhotonPlayer(players.Count + 1, false);
        players.Add(p);
        Spawn(p, prefabName, position, Quaternion.identity);
        return p;
    }

    /// <summary>Host call: a remote player leaves; its objects go with it.</summary>
    public static void RemoveRemotePlayer(PhotonPlayer player)
    {
        players.Remove(player);
        foreach (var g in player.objects) Object.Destroy(g);
        Engine.Broadcast("OnPhotonPlayerDisconnected", player);
    }
}
