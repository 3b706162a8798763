/*
 * Checks the giants of the battle level: where they spawn, how they chase, turn and are kept in
 * bounds, what kills them and what it scores, their stats by stage and kind, how they grab and
 * hurt the player, and how reserves replace the dead. Game.Start seeds the random source with 1,
 * so stage picks and speeds repeat from run to run. Giants are found by the Enemy tag, and the
 * player is moved by hand each frame where a test needs it on a zone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GiantTests
{
    /// <summary>
    /// Reads the ConTitan component that holds a giant's speed, deadFlg and animeSpeed.
    /// </summary>
    static ConTitan Titan(GameObject g) => (ConTitan)g.GetComponent(typeof(ConTitan));

    [Fact]
    public void GiantsSpawnChaseDieAndScore()
    {
        Game.Start("1", ("nowStage", 2));
        Game.Run(0.02f);
        var giants = Game.Giants;
        var at = giants[0].transform.position;
        // Each giant starts within 0.2 of some OutPoint, counting x and z distance summed; height
        // is not compared.
        Assert.Contains(GameObject.FindGameObjectsWithTag("OutPoint"), p => System.Math.Abs(p.transform.position.x - at.x) + System.Math.Abs(p.transform.position.z - at.z) < 0.2f);
        Game.Run(3);
        // Stage 2 fields two giants. After 3 s the second stands between y -3 and -2, and the
        // first's speed is between 1 and 3.
        Assert.Equal(2, Game.Player.titanList);
        Assert.InRange(Game.Giants[1].transform.position.y, -3, -2);
        Assert.InRange(Titan(giants[0]).speed, 1, 3);

        var giant = giants[0].transform;
        var player = Game.Player.transform;
        // Places the player 10 to the side and 1 up. After 3 s the giant must face it with a dot
        // above 0.9 and be nearer than before.
        player.position = giant.position + new Vector3(10, 1, 0);
        float far = Vector3.Distance(giant.position, player.position);
        Game.Run(3);
        Assert.True(Vector3.Dot(giant.forward, (player.position - giant.position).normalized) > 0.9f);
        Assert.True(Vector3.Distance(giant.position, player.position) < far);

        // Until stops at the first frame x drops below 500, and by then the giant sits exactly at
        // (195, -2.5, 295): x and z are held to a bound while y is kept.
        giant.position = new Vector3(500, -2.5f, 500);
        Game.Until(() => giant.position.x < 500, 5);
        Assert.Equal(new Vector3(195, -2.5f, 295), giant.position);

        // Strike leads to deadFlg, the down clip and a blood2 copy under the giant. titanList
        // falls from 2 to 1 at once, but the 3 points come only between 0.5 and 2.5 s after.
        Game.Strike(giants[0]);
        Game.Run(0.5f);
        Assert.True(Titan(giants[0]).deadFlg);
        Assert.True(giants[0].animation.IsPlaying("down"));
        Assert.Equal(giant, GameObject.Find("blood2(Clone)").transform.parent);
        Assert.Equal(1, Game.Player.titanList);
        Assert.Equal(0, Game.Player.point);
        Game.Run(2);
        Assert.Equal(3, Game.Player.point);
        // Ten more seconds destroy the body, which Unity's bool conversion reads as false; the
        // level stays "1" while a giant remains.
        Game.Run(10);
        Assert.False(giants[0]);
        Assert.Equal("1", Game.Level);
    }

    [Theory]
    [InlineData(32, "45(Clone)", 20, 50)]
    [InlineData(40, "45(Clone)", 20, 50)]
    [InlineData(16, "20(Clone)", 1, 14)]
    public void StatsFollowTheStageAndKind(int stage, string lead, int slowest, int fastest)
    {
        Game.Start("1", ("nowStage", stage));
        Game.Run(0.5f);
        Assert.Equal(lead, Game.Giants[0].name);
        Assert.InRange(Titan(Game.Giants[0]).speed, slowest, fastest);
    }

    [Fact]
    public void HoldingAttacksGrabUntilTenJumpPresses()
    {
        Game.Start("1", ("nowStage", 1));
        Game.Run(3);
        var giant = Game.Giants[0];
        var hand = giant.transform.FindChild("Hand");
        var cc = Game.Player;
        // Inside the giant's attack triggers until a holding attack starts, then into its hand.
        for (int n = 0; n < 1000 && !cc.holdMeflg; n++)
        {
            // Keeps the player 1.5 to the -x side of the giant's AE zone until one of the four
            // holding clips plays, then in its hand, for at most 1000 frames.
            bool holding = new[] { "asimoto", "tyuudan", "joudan", "headSliding" }.Any(giant.animation.IsPlaying);
            cc.transform.position = holding ? hand.position : giant.transform.FindChild("AE").position + new Vector3(-1.5f, 0, 0);
            Engine.Frame();
        }
        Assert.True(cc.holdMeflg);
        // A held player has life 10 here. Ten jump taps add to dassyutu, and the message shows its
        // count if the check fails.
        Assert.Equal(10, cc.life);
        for (int n = 0; n < 10; n++) Game.Tap(4, 3, 0.1f);
        Assert.True(cc.dassyutu >= 10 || !cc.holdMeflg, cc.dassyutu + "");
        // Once the player is freed, dassyutu is reset to 0.
        Game.Until(() => !cc.holdMeflg, 6);
        Assert.False(cc.holdMeflg);
        Assert.Equal(0, cc.dassyutu);

        // Giant 70 never holds; where its hand meets the ground it drops a block.
        Game.Start("1", ("nowStage", 48));
        Game.Run(3);
        var big = Game.Giants[0];
        // Stage 48 leads with giant 70. Set at y -5.5, it drops a Block within 0.1 s.
        Assert.Equal("70(Clone)", big.name);
        big.transform.position = new Vector3(0, -5.5f, 0);
        Game.Run(0.1f);
        Assert.NotNull(GameObject.Find("Block(Clone)"));
        hand = big.transform.FindChild("Hand");
        // Forcing the asimoto clip with the player in the hand for 20 frames still leaves it free.
        big.animation.CrossFade("asimoto");
        for (int n = 0; n < 20; n++)
        {
            Game.Player.transform.position = hand.position;
            Engine.Frame();
        }
        Assert.False(Game.Player.holdMeflg);
    }

    [Fact]
    public void DamageZonesTakeLifeByGiantAndAttack()
    {
        // lvLife 30 leaves room for every hit below before life runs out.
        Game.Start("1", ("nowStage", 1), ("lvLife", 30));
        Game.Run(3);
        var cc = Game.Player;
        var giant = Game.Giants[0];
        int life = cc.life;
        // Finds the named child zone and starts the clip. It parks the player at y 500, away from
        // every zone, for the delay, then holds it on the zone for 10 frames.
        void Touch(string zone, string clip, float delay = 0.02f)
        {
            var spot = giant.transform.GetComponentsInChildren(typeof(Transform)).Select(t => t.transform).First(t => t.name == zone);
            giant.animation.CrossFade(clip);
            cc.transform.position = new Vector3(0, 500, 0);
            Game.Run(delay);
            for (int n = 0; n < 10; n++)
            {
                cc.transform.position = spot.position;
                Engine.Frame();
            }
        }
        // Foot during humituke takes 10; HeadAE during maepaku takes 50 more, 60 in all.
        Touch("Foot", "humituke");
        Assert.Equal(life - 10, cc.life);
        Touch("HeadAE", "maepaku");
        Assert.Equal(life - 60, cc.life);
        // The body's zone is live only in the slide's window, from a third of the clip on.
        Touch("BodyAE", "headSliding");
        Assert.Equal(life - 60, cc.life);
        Game.Run(1);
        // With 0.4 s of lead-in, the slide's zone takes 50, 110 in all.
        Touch("BodyAE", "headSliding", 0.4f);
        Assert.Equal(life - 110, cc.life);
        // Touched again in the same slide, the body's zone takes no more.
        cc.transform.position = new Vector3(0, 500, 0);
        Engine.Frame();
        // Delay 0 keeps the same slide, so nothing more is taken.
        Touch("BodyAE", "headSliding", 0);
        Assert.Equal(life - 110, cc.life);

        // A Block dropped on the player takes 10, 120 in all, and is removed within 2 s.
        Object.Instantiate(Resources.Load("Block", typeof(GameObject)), cc.transform.position, Quaternion.identity);
        Game.Run(0.1f);
        Assert.Equal(life - 120, cc.life);
        Assert.NotNull(GameObject.Find("Block(Clone)"));
        Game.Run(2);
        Assert.Null(GameObject.Find("Block(Clone)"));

        // From life 5, a 10 hit stops at 0 rather than -5.
        cc.life = 5;
        Touch("Foot", "humituke");
        Assert.Equal(0, cc.life);
    }

    [Fact]
    public void HeadAndHandTurnToThePlayerAndTheTriggerSwells()
    {
        Game.Start("1", ("nowStage", 1));
        Game.Run(3);
        var giant = Game.Giants[0].transform;
        var head = (ConTitanHead)giant.FindChild("Head").GetComponent(typeof(ConTitanHead));
        var hand = giant.FindChild("Hand");
        // Puts the player at (6, 3, 6) in the giant's own frame. Within 0.1 s the head tracks it,
        // its local rotation's y component reaches 0.1 to 0.31, and the hand turns off the body's
        // rotation.
        Game.Player.transform.position = giant.position + giant.rotation * new Vector3(6, 3, 6);
        Game.Run(0.1f);
        Assert.True(head.traceFlg);
        Assert.InRange(head.transform.localRotation.y, 0.1f, 0.31f);
        Assert.NotEqual(giant.rotation, hand.rotation);
        var trigger = (BoxCollider)giant.GetComponent(typeof(BoxCollider));
        // The giant's box trigger grows in x until it is 3000, within 32 s.
        Game.Until(() => trigger.size.x == 3000, 32);
        Assert.Equal(3000, trigger.size.x);
    }

    [Fact]
    public void ReservesSpawnAnotherGiantOnEachDeath()
    {
        // Stage 12 has one reserve over four live giants.
        Game.Start("1", ("nowStage", 12));
        Game.Run(3);
        Assert.Equal(1, Game.Player.titanZanki);
        Assert.Equal(4, Game.Player.titanList);
        var first = Game.Giants[0];
        // After a kill the reserve is spent and titanList stays 4, while five Enemy-tagged objects
        // exist: the new giant and the dead one not yet destroyed.
        Game.Strike(first);
        Game.Run(0.5f);
        Assert.Equal(0, Game.Player.titanZanki);
        Assert.Equal(4, Game.Player.titanList);
        Assert.Equal(5, Game.Giants.Length);
        var second = Game.Giants.First(g => g != first);
        // The replacement is one of these five kinds.
        Assert.Contains(second.name, new[] { "13(Clone)", "12(Clone)", "9(Clone)", "3(Clone)", "20(Clone)" });
    }
}
