/*
 * Plays the title, stage-select and back-key flows by tapping spots of the menu screens and
 * watching the loaded level name and PlayerPrefs. Level changes come after a delay, so each check
 * runs time first and then reads Game.Level.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TitleMenuStartsOnlineOfferWallAndExit()
    {
        Game.Start("title");
        Game.Run(0.2f);
        Assert.True(Game.Logged("GameFeatUnityPlugin.activateGF"));
        // Taps at x 10: y 6 calls the plugin's show, y 3 sets the quit flag, and y 12 starts
        // offline play.
        Game.Tap(10, 6);
        Assert.True(Game.Logged("GameFeatAppController.show"));
        Game.Tap(10, 3);
        Assert.True(Engine.quit);
        Game.Tap(10, 12);
        // Offline play writes onlineStage 0, shows the logo, removes Title, and loads selectLv
        // between 1.5 and 2 s later.
        Assert.Equal(0, PlayerPrefs.GetInt("onlineStage", -1));
        Assert.NotNull(GameObject.Find("logo(Clone)"));
        Assert.Null(GameObject.Find("Title"));
        Game.Run(1.5f);
        Assert.Equal("title", Game.Level);
        Game.Run(0.5f);
        Assert.Equal("selectLv", Game.Level);

        Game.Start("title");
        Game.Run(0.2f);
        // y 9 writes onlineStage 1 and goes straight to the battle level.
        Game.Tap(10, 9);
        Assert.Equal(1, PlayerPrefs.GetInt("onlineStage"));
        Game.Run(2f);
        Assert.Equal("1", Game.Level);
    }

    [Fact]
    public void StageTapSavesTheStageAndStartsTheBattle()
    {
        Game.Start("selectLv", ("clearStage", 3));
        Game.Run(1.2f);
        // With clearStage 3, stage 4 is open. The tap saves nowStage 4, and the battle loads
        // between 0.6 and 1 s after.
        Game.Tap(World.StageX(4), World.StageY(4));
        Game.Run(0.6f);
        Assert.Equal("selectLv", Game.Level);
        Game.Run(0.4f);
        Assert.Equal(4, PlayerPrefs.GetInt("nowStage"));
        Assert.Equal("1", Game.Level);
    }

    [Fact]
    public void StagesPastTheNextOneAndTheSecondPageStayHidden()
    {
        Game.Start("selectLv", ("clearStage", 3));
        Game.Run(0.02f);
        // Only stages up to clearStage + 1 are built, and the second-page button waits for stage
        // 24.
        Assert.NotNull(GameObject.Find("4"));
        Assert.Null(GameObject.Find("5"));
        Assert.Null(GameObject.Find("GUI_lv2"));

        Game.Start("selectLv", ("clearStage", 24));
        Game.Run(1.2f);
        Assert.NotNull(GameObject.Find("24"));
        // Tapping (20, 3) moves between the two pages; page two shows 25 but not 26.
        Game.Tap(20, 3);
        Assert.Equal("selectLv2", Game.Level);
        Game.Run(0.02f);
        Assert.NotNull(GameObject.Find("25"));
        Assert.Null(GameObject.Find("26"));
        Game.Run(1.2f);
        Game.Tap(20, 3);
        Assert.Equal("selectLv", Game.Level);
    }

    [Fact]
    public void AndroidBackKeyLeavesMenusAndBattles()
    {
        Game.Start("selectLv");
        // Escape goes back one step: select to title, offline battle to select, and online battle
        // to title after leaving the room.
        Engine.SetKey(KeyCode.Escape, true);
        Game.Run(0.02f);
        Assert.Equal("title", Game.Level);

        Game.Start("1", ("nowStage", 1));
        Game.Run(0.5f);
        Engine.SetKey(KeyCode.Escape, true);
        Game.Run(0.02f);
        Assert.Equal("selectLv", Game.Level);

        Game.Start("1", ("onlineStage", 1));
        Game.Run(0.5f);
        Assert.NotNull(PhotonNetwork.room);
        Engine.SetKey(KeyCode.Escape, true);
        Game.Run(0.02f);
        Assert.Equal("title", Game.Level);
        Assert.Null(PhotonNetwork.room);

        // With the key still held on the Windows editor platform, the title stays loaded.
        Engine.platform = RuntimePlatform.WindowsEditor;
        Game.Run(0.02f);
        Assert.Equal("title", Game.Level);
    }
}
