using UnityEngine;
using Xunit;

public class UpgradeTests
{
    [Fact]
    public void BuyingALevelTakesItsPriceAndReloadsTheScreen()
    {
        Game.Start("edit", ("point", 12), ("lvLife", 2));
        Game.Run(0.6f);
        Assert.Equal("12P", Game.Get<TextMesh>("Text_point").text);
        Assert.Equal("10P", Game.Get<TextMesh>("Point_life").text);
        int loads = Engine.loads;
        Game.Tap(16, 15);
        Game.Run(0.5f);
        Assert.Equal(loads + 1, Engine.loads);
        Assert.Equal(3, PlayerPrefs.GetInt("lvLife"));
        Assert.Equal(2, PlayerPrefs.GetInt("point"));
        Game.Run(0.6f);
        Assert.Equal("LIFE Lv.3", Game.Get<TextMesh>("Text_life").text);
        // Two points are too few for the next level: nothing is bought and nothing reloads.
        Game.Tap(16, 15);
        Game.Run(0.5f);
        Assert.Equal(loads + 1, Engine.loads);
        Assert.Equal(3, PlayerPrefs.GetInt("lvLife"));
        Assert.Equal(2, PlayerPrefs.GetInt("point"));

        // A second tap before the reload pays the next level's price.
        Game.Start("edit", ("point", 30), ("lvLife", 2));
        Game.Run(0.6f);
        Game.Tap(16, 15, 0.1f);
        Game.Hold(16, 15, 0.1f);
        Engine.SetTouches();
        Game.Run(0.5f);
        Assert.Equal(4, PlayerPrefs.GetInt("lvLife"));
        Assert.Equal(5, PlayerPrefs.GetInt("point"));
    }
}
