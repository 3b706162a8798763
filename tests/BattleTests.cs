/*
 * Drives the battle level "1" through Game's helpers. Each test restarts with Game.Start, which
 * seeds the random source with 1 and writes the given PlayerPrefs before loading, then feeds
 * touches and time and checks scene objects, clips and saved prefs. Touches at x -10 work the move
 * pad, at 10 the camera, at (4, 3) the jump and at (4, -1) the attack. Tests share no state, since
 * every Start clears what the last one built.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Names each giant kind expected at stage 33; every spawned giant's name must be one of these
    /// five.
    /// </summary>
    static readonly string[] Band25 = { "17(Clone)", "13(Clone)", "9(Clone)", "3(Clone)", "45(Clone)" };

    [Fact]
    public void SetupBuildsPlayerControlsStageAndWaveByStage()
    {
        // Stage 1 yields a single giant, and the player's titanList counts it as 1.
        Game.Start("1", ("nowStage", 1));
        Game.Run(0.5f);
        Assert.NotNull(GameObject.Find("Player(Clone)"));
        Assert.NotNull(GameObject.Find("Camera Relative Controls(Clone)"));
        Assert.NotNull(GameObject.Find("Stage1(Clone)"));
        Assert.Equal(new[] { "3(Clone)" }, Game.Giants.Select(g => g.name));
        Assert.Equal(1, Game.Player.titanList);

        // Stage 33 loads the Stage5 set and four giants, with "45(Clone)" first.
        Game.Start("1", ("nowStage", 33));
        Game.Run(0.5f);
        Assert.NotNull(GameObject.Find("Stage5(Clone)"));
        Assert.Equal(4, Game.Giants.Length);
        Assert.Equal("45(Clone)", Game.Giants[0].name);
        Assert.All(Game.Giants, g => Assert.Contains(g.name, Band25));

        // With onlineStage 1 the stage set and the giants are skipped, whatever nowStage says.
        Game.Start("1", ("nowStage", 5), ("onlineStage", 1));
        Game.Run(0.5f);
        Assert.Null(GameObject.Find("Stage1(Clone)"));
        Assert.Empty(Game.Giants);
    }

    [Fact]
    public void PadsWalkTheViewAndJumpMoveThePlayer()
    {
        Game.Start("1", ("nowStage", 1), ("lvLife", 3));
        Game.Run(0.5f);
        var player = Game.Player;
        // lvLife 3 shows a life of 40 on the GUI.
        Assert.Equal("40", Game.Get<TextMesh>("GUI_Life").text);
        var from = player.transform.position;
        // Drags the left pad from (-10, -5) up by 5 and holds 0.3 s. The knob is expected 3 below
        // the GUI camera's height to one decimal, the work clip to play, and the player to have
        // moved more than 3 along z.
        Game.Drag(-10, -5, 0, 5, 0.3f);
        Assert.Equal(-3, GameObject.Find("GUI_Con").transform.position.y - World.GuiCamera.y, 1);
        Assert.True(player.chara.animation.IsPlaying("work"));
        Assert.True(player.transform.position.z - from.z > 3);
        // Moving then lifting the finger and clearing touches returns the player to the idol clip
        // within 0.2 s.
        Game.Hold(-10, -3, 0.04f, TouchPhase.Moved);
        Game.Hold(-10, -3, 0.02f, TouchPhase.Ended);
        Engine.SetTouches();
        Game.Run(0.2f);
        Assert.True(player.chara.animation.IsPlaying("idol"));

        var pivot = GameObject.Find("CameraPivot").transform;
        // A drag of 2 to the right on the camera side turns the pivot more than 30 degrees about
        // y.
        Game.Drag(10, -5, 2, 0, 0.5f);
        Engine.SetTouches();
        Assert.True(pivot.rotation.eulerAngles.y > 30);

        // A short tap on the jump spot lifts the player over 1 unit, and 2.5 s later it lands at
        // its start height.
        Game.Tap(4, 3, 0.04f);
        Assert.True(player.transform.position.y > from.y + 1);
        Assert.True(player.chara.animation.IsPlaying("jump"));
        Game.Run(2.5f);
        Assert.Equal(from.y, player.transform.position.y, 1);
        // A second press within 0.2 s resets the camera.
        Assert.NotEqual(Quaternion.identity, pivot.rotation);
        Game.Hold(4, 3, 0.04f);
        Game.Hold(4, 3, 0.02f, TouchPhase.Ended);
        Game.Hold(4, 3, 0.04f);
        Assert.Equal(Quaternion.identity.w, pivot.rotation.w, 3);
    }

    [Fact]
    public void AttacksComboByLevelAndHitBoxesSlowGiants()
    {
        // lvAtk 3 lets three taps chain attack, attack2 and attack3, with the right hit box active
        // while they play and off again once the player is idle.
        Game.Start("1", ("nowStage", 1), ("lvAtk", 3));
        Game.Run(3);
        var anim = Game.Player.chara.animation;
        var ae = Game.Player.AEright;
        Game.Tap(4, -1, 0.4f);
        Assert.True(anim.IsPlaying("attack"));
        Assert.True(ae.activeSelf);
        Game.Tap(4, -1, 0.4f);
        Assert.True(anim.IsPlaying("attack2"));
        Game.Tap(4, -1, 0.4f);
        Assert.True(anim.IsPlaying("attack3"));
        Game.Run(1.5f);
        Assert.False(ae.activeSelf);
        Assert.True(anim.IsPlaying("idol"));

        Game.Start("1", ("nowStage", 1));
        Game.Run(3);
        anim = Game.Player.chara.animation;
        // At the default attack level a second tap leaves the first clip playing, so no combo
        // follows.
        Game.Tap(4, -1, 0.35f);
        Game.Tap(4, -1, 0.35f);
        Assert.True(anim.IsPlaying("attack"));
        Game.Run(1.5f);
        // An attack tap in the air gives jumpAttack instead.
        Game.Tap(4, 3, 0.04f);
        Game.Tap(4, -1, 0.04f);
        Assert.True(anim.IsPlaying("jumpAttack"));

        // A hit box that meets a giant's body slows the giant.
        var giant = (ConTitan)Game.Giants[0].GetComponent(typeof(ConTitan));
        int speed = giant.speed;
        var body = giant.transform.FindChild("Armature").FindChild("Root").FindChild("Body_upr1");
        Game.Run(1.5f);
        // Holds the attack touch for 40 frames with the player kept 1 unit in front of the giant's
        // upper body, so a swing must meet it.
        Engine.SetTouches(new Touch(4, -1, TouchPhase.Began));
        for (int n = 0; n < 40; n++)
        {
            Game.Player.transform.position = body.position + new Vector3(0, 0, -1);
            Engine.Frame();
        }
        Engine.SetTouches();
        Assert.True(giant.animeSpeed < 1);
        // Speed drops by one but not below 1: 3 becomes 2, while 1 stays 1.
        Assert.Equal(System.Math.Max(1, speed - 1), giant.speed);
    }

    [Fact]
    public void WinRaisesClearStageAndAddsThePoints()
    {
        // Starting with 4 points, killing both stage 2 giants ends at 10; GiantTests shows one
        // kill on stage 2 scoring 3.
        Game.Start("1", ("nowStage", 2), ("clearStage", 1), ("point", 4));
        Game.Run(3);
        foreach (var g in Game.Giants) Game.Strike(g);
        // Once titanList reaches 0, wire2 is gone within 0.1 s, the keirei clip plays and the win
        // music starts before the level changes to edit.
        Game.Until(() => Game.Player.titanList == 0, 3);
        Game.Run(0.1f);
        Assert.False(GameObject.Find("wire2"));
        Game.Run(2.5f);
        Assert.True(Game.Player.chara.animation.IsPlaying("keirei"));
        Assert.NotNull(GameObject.Find("BGM_win(Clone)"));
        Game.Until(() => Game.Level != "1", 10);
        Assert.Equal("edit", Game.Level);
        Assert.Equal(2, PlayerPrefs.GetInt("clearStage"));
        Assert.Equal(10, PlayerPrefs.GetInt("point"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void LossHalvesThePointsAndClearStageOnlyRises()
    {
        Game.Start("1", ("nowStage", 1), ("clearStage", 5), ("point", 7));
        Game.Run(0.5f);
        // Reseeding right before the loss keeps the random steps after it fixed.
        Engine.Seed(1);
        // Zero life ends the round: the down clip, the lose music, then selectLv.
        Game.Player.life = 0;
        Game.Run(2.5f);
        Assert.True(Game.Player.chara.animation.IsPlaying("down"));
        Assert.NotNull(GameObject.Find("BGM_lose(Clone)"));
        Game.Until(() => Game.Level != "1", 10);
        Assert.Equal("selectLv", Game.Level);
        // Points are halved with integer division, so 7 becomes 3; clearStage stays 5, since stage
        // 1 is below it.
        Assert.Equal(3, PlayerPrefs.GetInt("point"));
        Assert.Equal(5, PlayerPrefs.GetInt("clearStage"));
        // The loss also logs a call to Aid.showDialog.
        Assert.True(Game.Logged("Aid.showDialog"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void StageAtmosphereCallsChangeMusicLightAndCharacter()
    {
        Game.Start("1", ("nowStage", 1));
        Game.Run(0.5f);
        var player = Game.Player;
        // changeBgm 8 starts the boss track; 30 swaps it for the lv2 track, and 5 keeps lv2
        // playing.
        player.changeBgm(8);
        Assert.NotNull(GameObject.Find("BGM_boss(Clone)"));
        player.changeBgm(30);
        Game.Run(0.02f);
        Assert.Null(GameObject.Find("BGM_boss(Clone)"));
        Assert.NotNull(GameObject.Find("BGM_lv2(Clone)"));
        player.changeBgm(5);
        Game.Run(0.02f);
        Assert.NotNull(GameObject.Find("BGM_lv2(Clone)"));
        // After 40 calls the ambient red is 0.5, fog is on, and fog ends between 100 and 700.
        for (int n = 0; n < 40; n++) player.changeTime();
        Assert.Equal(0.5f, RenderSettings.ambientLight.r);
        Assert.True(RenderSettings.fog);
        Assert.InRange(RenderSettings.fogEndDistance, 100, 700);
        // mikasatan removes the object tagged Chara, parents a mikasanon copy to the player and
        // sets WireA's spring damper to 10.
        player.mikasatan();
        Assert.Null(GameObject.FindGameObjectWithTag("Chara"));
        Assert.Equal(player.transform, GameObject.Find("mikasanon(Clone)").transform.parent);
        Assert.Equal(10, ((SpringJoint)GameObject.Find("WireA").GetComponent(typeof(SpringJoint))).damper);
    }

    [Theory]
    [InlineData(11, 0)]
    [InlineData(12, 1)]
    [InlineData(24, 4)]
    [InlineData(47, 5)]
    [InlineData(48, 6)]
    public void ReservesFollowTheStage(int stage, int reserves)
    {
        // Reserve giants rise with the stage: 11 gives 0, 12 gives 1, 24 gives 4, 47 gives 5 and
        // 48 gives 6.
        Game.Start("1", ("nowStage", stage));
        Game.Run(0.5f);
        Assert.Equal(reserves, Game.Player.titanZanki);
    }
}
