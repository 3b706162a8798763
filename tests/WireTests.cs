/*
 * Checks the wire gear that pulls the player. WireB is fired by taps at (8, 3), hooks what it
 * hits, is reeled in by holding and called back by a jump, and RittaiKidou's playerPosCon shows
 * roof contact. Wall builds a target box at a given z. The last test builds its scene by hand to
 * drive the Ancor and Wire components alone.
 */
using UnityEngine;
using Xunit;

public class WireTests
{
    /// <summary>
    /// Makes a named, optionally tagged object at (0, 0, z) with a 20 by 20 by 1 box.
    /// </summary>
    static GameObject Wall(string name, float z, string tag = "Untagged")
    {
        var wall = World.Obj(name, null, 0, 0, z, tag);
        World.Box(wall, 20, 20, 1);
        return wall;
    }

    [Fact]
    public void WireFiresHooksPullsAndComesBack()
    {
        Game.Start("1", ("nowStage", 1), ("lvWire", 3));
        Game.Run(0.5f);
        var wireA = GameObject.Find("WireA");
        var wireB = GameObject.Find("WireB");
        var kidou = (RittaiKidou)wireB.GetComponent(typeof(RittaiKidou));
        var spring = (SpringJoint)wireA.GetComponent(typeof(SpringJoint));
        // lvWire 3 sets the firing force to 2200.
        Assert.Equal(2200, kidou.wireBForth);
        var player = Game.Player.transform;

        // Fired at open ground, the wire hangs at its length, 36 at lvWire 3, till a jump calls it back.
        Game.Tap(8, 3, 0.04f);
        Game.Run(3);
        Assert.Equal(36, Vector3.Distance(wireB.transform.position, player.position), 0);
        Game.Tap(4, 3, 0.04f);
        Game.Run(2);
        Assert.False(kidou.hassya);

        // The next shot flies as the first did and hooks the building behind the inner wall.
        Wall("WallInCubeF", 8);
        Wall("Building", 16);
        // The hook passes WallInCubeF at z 8, stops at 15.5, the near face of the 1-deep Building
        // at 16, and turns kinematic.
        Game.Tap(8, 3, 0.04f);
        Game.Run(0.5f);
        Assert.True(wireB.rigidbody.isKinematic);
        Assert.Equal(15.5f, wireB.transform.position.z, 0);
        // Holding draws the spring to 1 and points the camera pivot at WireA, and after 0.5 s the
        // player is past the inner wall.
        Game.Hold(8, 3, 0.1f);
        Assert.Equal(1, spring.maxDistance);
        Assert.Equal(wireA.transform, Game.Get<FollowTransform>("CameraPivot").targetTransform);
        Game.Run(0.5f);
        Assert.True(player.position.z > 8);
        Game.Hold(8, 3, 0.02f, TouchPhase.Ended);
        Engine.SetTouches();
        // Lifting, then a jump, brings the hook back within 4 of the player and restores the
        // spring to 36.
        Game.Tap(4, 3, 0.04f);
        Game.Run(1);
        Assert.False(kidou.hassya);
        Assert.True(Vector3.Distance(wireB.transform.position, player.position) <= 4);
        Assert.Equal(36, spring.maxDistance);

        // The player is kept inside the playfield.
        player.position = new Vector3(500, -10, -500);
        // x 500 is held to 200, z -500 to -103, and y is raised to at least -1.5.
        Game.Run(0.05f);
        Assert.Equal(200, player.position.x, 0);
        Assert.Equal(-103, player.position.z, 0);
        Assert.True(player.position.y >= -1.5f);

        // Hooked on a giant, the wire end rides along with it.
        var giant = Game.Giants[0].transform;
        var body = giant.FindChild("Armature").FindChild("Root").FindChild("Body_upr1");
        player.position = new Vector3(0, -1.5f, 0);
        player.rotation = Quaternion.identity;
        Game.Run(2);
        // Keeps the giant at (0, -2.5, 10) while the wire touch is held for 30 frames, so the shot
        // hits its body.
        Engine.SetTouches(new Touch(8, 3, TouchPhase.Began));
        for (int n = 0; n < 30; n++)
        {
            giant.position = new Vector3(0, -2.5f, 10);
            Engine.Frame();
        }
        Engine.SetTouches();
        // Moved away, the giant carries the hook along, within 0.5 of its upper body.
        giant.position = new Vector3(30, -2.5f, 40);
        Game.Run(0.1f);
        Assert.True(Vector3.Distance(body.position, wireB.transform.position) < 0.5f);

    }

    [Fact]
    public void RoofsHoldThePlayerUpAndBuildingInsidesLiftIt()
    {
        Game.Start("1", ("nowStage", 1));
        Game.Run(0.5f);
        var kidou = (RittaiKidou)GameObject.Find("WireB").GetComponent(typeof(RittaiKidou));
        var player = Game.Player.transform;
        // On the roof at (-40, 18.5, 60), playerPosCon turns -1 and the player stays between y
        // 17.5 and 21 for 3 s.
        player.position = new Vector3(-40, 18.5f, 60);
        Game.Run(0.1f);
        Assert.Equal(-1, kidou.playerPosCon);
        Game.Run(3);
        Assert.InRange(player.position.y, 17.5f, 21);
        // Over open ground at the same height, the player falls to -1.5 and playerPosCon is 0.7.
        player.position = new Vector3(0, 18.5f, 0);
        Game.Run(3);
        Assert.Equal(0.7f, kidou.playerPosCon);
        Assert.Equal(-1.5f, player.position.y, 1);

        // A box tagged BileIn around the player lifts it above y 2 within 0.1 s.
        World.Box(World.Obj("Inside", null, 0, 0, 0, "BileIn"), 4, 6, 4, true);
        Game.Run(0.1f);
        Assert.True(player.position.y > 2);
    }

    [Fact]
    public void OlderAnchorFliesOutAndBackAndHooksThePlayerAlong()
    {
        // Builds the scene without Game.Start: a disabled ConChara2 on the main camera, a player,
        // a target 30 ahead, WireA with Ancor, and a kinematic WireB on a spring.
        Engine.Reset();
        World.Register();
        var host = World.Obj("Main Camera", null, 0, 0, -10, "MainCamera");
        host.AddComponent<ConChara2>().enabled = false;
        var player = World.Obj("Player", null, 0, 0, 0, "Player");
        World.Obj("target", null, 0, 0, 30);
        var a = World.Obj("WireA", null, 0, 0.5f, 0);
        World.Box(a, 1, 1, 1, true);
        var ancor = a.AddComponent<Ancor>();
        var b = World.Obj("WireB", null, 0, 1, 0);
        b.AddComponent<Rigidbody>().isKinematic = true;
        b.AddComponent<SpringJoint>();
        Engine.Run(0.1f);
        // Fired, the anchor passes z 15 in 0.4 s. 1.5 s later it is home at z 0.5 with hassya
        // false.
        ancor.hassya = true;
        Engine.Run(0.4f);
        Assert.True(a.transform.position.z > 15);
        Engine.Run(1.5f);
        Assert.False(ancor.hassya);
        Assert.Equal(0.5f, a.transform.position.z, 0);
        // Each end goes back to its own start.
        Assert.Equal(new Vector3(0, 1, 0), b.transform.position);

        // With Wire added, the anchor fired at a Building at z 12 sets syoutotu. The player is
        // pulled forward and kept 1 below WireB's height.
        b.AddComponent<Wire>();

        World.Box(World.Obj("Building", null, 0, 0, 12), 20, 20, 1);
        ancor.hassya = true;
        Engine.Run(0.4f);
        Assert.True(ancor.syoutotu);
        Engine.Run(0.3f);
        Assert.True(player.transform.position.z > 1);
        Assert.Equal(b.transform.position.y - 1, player.transform.position.y, 1);
    }
}
