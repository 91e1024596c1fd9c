/*
 * Drives the battle scene, either after a full board run or through Battle, and checks hit timing,
 * bar scales, result and score texts, and the saved totals after a reboot. Battle writes a run's
 * hp, upgrade and ad flag into GamePublicManager, then loads scene 3 and steps two frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BattleTests : GameTest
{
    /// <summary>Hands the battle the values a board run would, and runs until it has started.</summary>
    private static void Battle(int hp, int upgrade, bool adReward)
    {
        Gpm.hp = hp;
        Gpm.upgrade = upgrade;
        Gpm.level = 1;
        Gpm.sacrifice = 0;
        Gpm.adReward = adReward;
        SceneManager.LoadScene(3);
        Engine.Frame();
        Engine.Frame();
    }

    private static SaveState Saved => GameObject.Find("GamePublicManager").GetComponent<SaveManager>().state;

    [Fact]
    public void BothSidesHitAtTheirRates()
    {
        Game.Click("StartButton");
        ToBattle();
        Engine.Run(2);
        Assert.Equal("100", Text("PlayerHP"));
        Engine.Run(0.1f);
        Assert.Equal("95", Text("PlayerHP"));
        Assert.Equal("400", Text("BossHP"));
        // The stamina bar is expected at 2.125 divided by 100/24, about 0.51.
        Assert.Equal(2.125f / (100f / 24f), Scale("StaminaBar"), 3);
        Engine.Run(2.1f);
        Assert.Equal("90", Text("PlayerHP"));
        Assert.Equal("399", Text("BossHP"));
        // 90 of 100 HP gives the 0.9 bar.
        Assert.Equal(0.9f, Scale("PlayerHPBar"), 3);
    }

    [Fact]
    public void ScoresFollowTheResultAndTheSaveIsReadBackAfterARestart()
    {
        Battle(100, 199, false);
        Engine.Run(4.25f);
        Assert.Equal(0.5f, Scale("BossHPBar"));
        float trail = Scale("BossTrailBar");
        Engine.Run(1);
        // The trail bar lags the boss bar and shrinks by 0.1 for each second of run time.
        Assert.Equal(trail - 0.1f, Scale("BossTrailBar"), 3);
        Engine.Run(5);
        Assert.Equal("승리!", Text("Result"));
        Assert.Equal("점수 480", Text("Score"));
        Assert.Equal("최고점수 480", Text("HighScore"));

        Battle(15, 49, false);
        Engine.Run(7);
        Assert.Equal("패배", Text("Result"));
        Assert.Equal("점수 50", Text("Score"));
        Assert.Equal("최고점수 480", Text("HighScore"));

        Battle(15, 49, true);
        Engine.Run(7);
        // With the ad flag set, the same loss scores 25, half of 50.
        Assert.Equal("점수 25", Text("Score"));

        Game.Boot();
        // After the reboot the save holds the best score 480, the sum 480 + 50 + 25 = 555, and one
        // win.
        Assert.Equal((480, 555, 1), (Saved.highScore, Saved.accumulatedScore, Saved.win));
    }

    [Fact]
    public void EndPanelGoesBackToMainAndANewRunStarts()
    {
        Battle(5, 0, false);
        Engine.Run(3);
        Game.Click("BackButton");
        Assert.False(Shown("BattleController"));
        Game.Click("StartButton");
        // A new run starts from 100 HP, 5 rolls and 0 coins, not from the hp of 5 the finished
        // battle was given.
        Assert.Equal(new[] { "100", "5", "0" }, new[] { "HP", "Roll", "Coin" }.Select(Text));
    }
}
