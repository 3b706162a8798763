/*
 * Plays a networked match through PhotonNetwork calls. The local player joins from the title,
 * remote players are added and moved with RPCs, and the tests check the room's open flag, opponent
 * counts, damage and the return to the title. Remote players act only through the RPCs the test
 * sends, so each step runs time before its check.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OnlineTests
{
    /// <summary>
    /// Every object tagged Player: the local one and the remote copies.
    /// </summary>
    static GameObject[] Players => GameObject.FindGameObjectsWithTag("Player");

    [Fact]
    public void MatchJoinsSettlesSyncsAndEndsWhenOpponentsAreDown()
    {
        Game.Start("title");
        Game.Run(0.2f);
        Game.Tap(10, 9);
        Game.Run(2);
        Assert.Equal("1", Game.Level);
        Game.Run(0.1f);
        Assert.True(PhotonNetwork.isMasterClient);
        Assert.Equal(1, PhotonNetwork.room.playerCount);
        var me = Game.Player;
        Assert.True(((PhotonView)me.GetComponent(typeof(PhotonView))).isMine);
        // Alone, this player is master and spawns where x + z is 0, with the main camera off while
        // it waits.
        Assert.Equal(0, me.transform.position.x + me.transform.position.z);
        Assert.False(GameObject.Find("Camera").camera.enabled);
        Game.Run(2);
        Assert.True(PhotonNetwork.room.open);

        // Two more players keep the room open after 3 s and close it by 6 s. Then the camera turns
        // on and titanList counts the two opponents.
        var second = PhotonNetwork.AddRemotePlayer("chara/cony/Player", new Vector3(20, -1.5f, 20));
        var third = PhotonNetwork.AddRemotePlayer("chara/jan/Player", new Vector3(-20, -1.5f, 20));
        Game.Run(3);
        Assert.True(PhotonNetwork.room.open);
        Game.Run(3);
        Assert.False(PhotonNetwork.room.open);
        Assert.Equal(2, me.titanList);
        Assert.True(GameObject.Find("Camera").camera.enabled);
        Game.Run(0.5f);
        // All spawn points share one root object.
        Assert.Single(GameObject.FindGameObjectsWithTag("OutPoint").Select(p => p.transform.root.gameObject).Distinct());

        // Remote copies follow what their players send.
        var remote = Players.First(p => p != me.gameObject);
        var view = (PhotonView)remote.GetComponent(typeof(PhotonView));
        Assert.False(view.isMine);
        // moveSync places the remote copy exactly at the sent position.
        view.RPC("moveSync", PhotonTargets.All, new Vector3(5, -1.5f, 5));
        Game.Run(0.5f);
        Assert.Equal(new Vector3(5, -1.5f, 5), remote.transform.position);
        // Its feet on a roof leave this player's wire as it was.
        view.RPC("moveSync", PhotonTargets.All, new Vector3(-40, 18.5f, 60));
        Game.Run(0.5f);
        // playerPosCon stays 0.7, the value WireTests shows off a roof.
        Assert.Equal(0.7f, me.rittaiKidouChash.playerPosCon);
        // A hit box that meets another player takes 5 of its life.
        view.RPC("moveSync", PhotonTargets.All, me.transform.position);
        // An attack on a remote player at the same spot leaves it at 15 life and this player at
        // 20.
        Game.Run(0.3f);
        Game.Tap(4, -1, 0.6f);
        Assert.Equal(15, ((ConChara2)remote.GetComponent(typeof(ConChara2))).life);
        Assert.Equal(20, me.life);
        // Walking with the pad sends animeState 7.
        Game.Drag(-10, -5, 0, 2, 0.3f);
        Assert.Equal(7, ((SyncChara)me.GetComponent(typeof(SyncChara))).animeState);
        Engine.SetTouches();

        // One opponent goes down, the other leaves: the round ends and goes back to the title.
        view.RPC("animeSync", PhotonTargets.All, (byte)4);
        Game.Run(0.2f);
        Assert.Equal(1, me.titanList);
        PhotonNetwork.RemoveRemotePlayer(third);
        Assert.Equal(0, me.titanList);
        Game.Until(() => Game.Level != "1", 15);
        Assert.Equal("title", Game.Level);
        Assert.Null(PhotonNetwork.room);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void JoinOrderPicksTheCharacterAndItsSpawnPoint()
    {
        Game.Start("1", ("onlineStage", 1));
        Game.Run(0.1f);
        var join = Game.Get<MyPhotonJoin>("MyPhotonJoin");
        // Each join places the newest player at the next spawn point: (20, -1.5, 20), then (-20,
        // -1.5, 20), then (0, -1.5, 40).
        PhotonNetwork.AddRemotePlayer("chara/Player", Vector3.zero);
        Engine.Send(join, "OnJoinedRoom");
        Assert.Equal(new Vector3(20, -1.5f, 20), Players.Last().transform.position);
        PhotonNetwork.AddRemotePlayer("chara/Player", Vector3.zero);
        Engine.Send(join, "OnJoinedRoom");
        Assert.Equal(new Vector3(-20, -1.5f, 20), Players.Last().transform.position);
        PhotonNetwork.AddRemotePlayer("chara/Player", Vector3.zero);
        Engine.Send(join, "OnJoinedRoom");
        Assert.Equal(new Vector3(0, -1.5f, 40), Players.Last().transform.position);
        // A fifth join still adds one player past the three spawn points.
        int count = Players.Length;
        PhotonNetwork.AddRemotePlayer("chara/Player", Vector3.zero);
        Engine.Send(join, "OnJoinedRoom");
        Assert.Equal(count + 1, Players.Length);
    }
}
