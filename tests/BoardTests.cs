/*
 * Boots the game for each test into a save folder of its own, with a fixed random seed and
 * captured console output. After the test it deletes the folder and fails if any message went
 * unreceived. GameTest's helpers look objects up by name, read their text, scale or animator flag,
 * and roll, place and spend dice by clicking. BoardTests uses them to check rolling and selecting
 * dice, each kind of cell, rewards, the ad reroll and the values handed on to the battle.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in engine's state is global.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, with its scenes, a save folder of its own and a fixed seed,
/// and fails a test whose run logged a message that no component received.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Kept so Dispose can put the real console back.
    /// </summary>
    private readonly TextWriter console = Console.Out;
    /// <summary>
    /// Collects all console text of the test, which Output exposes for checks on logged messages
    /// and sound cues such as "♪ GOLD".
    /// </summary>
    private readonly StringWriter output = new StringWriter();
    /// <summary>
    /// A new Guid per instance keeps one test's save from being read by another.
    /// </summary>
    private readonly string saveFolder = Path.Combine(Path.GetTempPath(), "dicebingo-test-" + Guid.NewGuid());

    protected GameTest()
    {
        // Set before Game.Boot so the boot already uses the per-test folder; the score test reads
        // that save back after a second boot.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveFolder);
        Console.SetOut(output);
        // Seed 7 makes the dice faces repeat from run to run; a test that needs one exact draw
        // reseeds afterwards.
        UnityEngine.Random.InitState(7);
        Game.Boot();
    }

    public void Dispose()
    {
        // Restored before the check below, so a failing check still leaves the console as it was.
        Console.SetOut(console);
        Directory.Delete(saveFolder, true);
        // The message check comes last, so a failing test has already removed its folder.
        Assert.DoesNotContain("has no receiver", Output);
    }

    protected string Output => output.ToString();

    /// <summary>The object's own text, or its child "Text"'s.</summary>
    protected static string Text(string name)
    {
        GameObject g = GameObject.Find(name);
        // Falls back to the child named "Text" when the object itself has no Text component; a
        // missing object or child ends in a NullReferenceException.
        return (g.GetComponent<Text>() ?? g.transform.Find("Text").GetComponent<Text>()).text;
    }

    /// <summary>
    /// GameObject.Find skips inactive objects, so false means hidden as well as absent.
    /// </summary>
    protected static bool Shown(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// Only the x scale is read; a selected die is expected at 2 and an unselected one at 1.
    /// </summary>
    protected static float Scale(string name) => GameObject.Find(name).transform.localScale.x;
    protected static bool Animates(string name) => GameObject.Find(name).GetComponent<Animator>().GetBool("Enable");
    protected static GamePublicManager Gpm => GameObject.Find("GamePublicManager").GetComponent<GamePublicManager>();

    /// <summary>Rolls and waits until the faces stop.</summary>
    protected static void Roll()
    {
        Game.Click("RollButton");
        Engine.Run(1);
    }

    protected static void Place(int die, string box)
    {
        // When the box refuses the die, the die stays shown and selected, so tests click it again
        // to deselect it.
        Game.Click("Dice_" + die);
        Game.Click(box);
    }

    /// <summary>Spends every roll left, then presses the button once more, which starts the battle.</summary>
    protected static void ToBattle()
    {
        // The Roll text turns empty once the rolls run out; these clicks do not wait for the faces
        // to stop.
        while (Text("Roll") != "")
        {
            Game.Click("RollButton");
        }
        Assert.Equal("battle", GameObject.Find("RollButton").GetComponent<Image>().sprite.name);
        Game.Click("RollButton");
    }
}

public class BoardTests : GameTest
{
    [Fact]
    public void StartGoesFromBootToTheMainScreenAndABoardRun()
    {
        Assert.True(Shown("StartButton"));
        Assert.False(Shown("BingoController"));
        Game.Click("StartButton");
        Assert.True(Shown("BingoController"));
        Assert.False(Shown("StartButton"));
    }

    [Fact]
    public void BoardStartsWithTheRunsFirstValuesAndEveryRequirement()
    {
        Gpm.adReward = true;
        Game.Click("StartButton");
        Assert.Equal(new[] { "100", "0", "5", "Lv.1", "0" }, new[] { "HP", "Coin", "Roll", "Level", "Upgrade" }.Select(Text));
        // Requirement 0 shows as "?", the limits show their sign, and exact numbers show as
        // written.
        Assert.Equal(new[] { "?", "≥4", "≤2", "3", "33" }, new[] { "Quest_A1", "Quest_B1", "Quest_B3", "Quest_C1", "Quest_C2" }.Select(Text));
        Assert.False(Shown("Dice_1"));
        Assert.False(Shown("ADButton"));
        Assert.False(Gpm.adReward);
    }

    [Fact]
    public void RollShowsTheStoredFaceAndRerollsOnlyPlacedDice()
    {
        Game.Click("StartButton");
        // With this seed the first draw, taken as a float, is 1.0, which Unity's Random.value may return.
        UnityEngine.Random.InitState(119176804);
        Roll();
        Assert.Equal("4", Text("Roll"));
        string[] faces = Enumerable.Range(1, 4).Select(i => Text("Dice_" + i)).ToArray();
        Assert.All(faces, face => Assert.InRange(face, "1", "6"));
        Engine.Run(1);
        Assert.Equal(faces, Enumerable.Range(1, 4).Select(i => Text("Dice_" + i)));
        Place(1, "Sacrifice_1");
        Assert.Contains("Sacrificed " + faces[0] + "!", Output);
        Assert.False(Shown("Dice_1"));
        Roll();
        Assert.True(Shown("Dice_1"));
        // Only the sacrificed die 1 comes back; dice 2 to 4 keep their faces.
        Assert.Equal(faces.Skip(1), Enumerable.Range(2, 3).Select(i => Text("Dice_" + i)));
    }

    [Fact]
    public void TapSelectsDeselectsAndAnotherNumberClearsTheSelection()
    {
        Game.Click("StartButton");
        Roll();
        Game.Click("Dice_1");
        Assert.Equal(2, Scale("Dice_1"));
        Game.Click("Dice_1");
        Assert.Equal(1, Scale("Dice_1"));
        // First throws if dice 2 to 4 all match die 1.
        int other = Enumerable.Range(2, 3).First(i => Text("Dice_" + i) != Text("Dice_1"));
        Game.Click("Dice_1");
        Game.Click("Dice_" + other);
        Assert.Equal(1, Scale("Dice_1"));
        Assert.Equal(2, Scale("Dice_" + other));
    }

    [Fact]
    public void QuestLinesGrantTheirRewardOnceAndUnmetRequirementsAreRefused()
    {
        Game.Click("StartButton");
        Roll();
        Place(1, "Quest_A1");
        Place(2, "Quest_A2");
        Assert.Equal("0", Text("Coin"));
        Place(3, "Quest_A3");
        Assert.Equal("X", Text("Quest_A1"));
        Assert.False(Shown("Dice_1"));
        // Line A pays its 2 coins only when its third cell is filled.
        Assert.Equal("2", Text("Coin"));
        Assert.True(Animates("Quest_RA"));
        Place(4, "Quest_C2");
        // Cell C2 needs "33", so a single die is refused and stays on the board.
        Assert.Equal("33", Text("Quest_C2"));
        Assert.True(Shown("Dice_4"));
        Game.Click("Dice_4");
        Roll();
        Place(1, "Quest_B2");
        Place(2, "Quest_C3");
        Assert.True(Animates("Quest_RX"));
        Assert.Equal("Lv.2", Text("Level"));
        // Filling A1, B2 and C3 raises the level and leaves the coins at 2.
        Assert.Equal("2", Text("Coin"));
    }

    [Fact]
    public void DungeonCellsCostHpAndEmptyHpGoesToBattleAtOnce()
    {
        Game.Click("StartButton");
        Roll();
        Place(1, "Dungeon_B1");
        Assert.Equal("80", Text("HP"));
        Place(2, "Dungeon_C1");
        Place(3, "Dungeon_A2");
        Place(4, "Dungeon_A3");
        Roll();
        // The four cells before have cost 80 of the 100 HP; B2's cost takes it to zero and starts
        // a lost battle.
        Place(1, "Dungeon_B2");
        Assert.True(Shown("BattleController"));
        Assert.Equal("패배", Text("Result"));
    }

    [Fact]
    public void DungeonHealFromTheLineACellCompletesCountsBeforeTheHpCheck()
    {
        Game.Click("StartButton");
        Roll();
        Place(1, "Dungeon_B1");
        Place(2, "Dungeon_C1");
        Place(3, "Dungeon_A2");
        Place(4, "Dungeon_A3");
        Assert.Equal("20", Text("HP"));
        Roll();
        Place(1, "Dungeon_A1");
        // Completing line A heals to 100 and pays 1 coin before A1's own cost is checked, so the
        // board stays.
        Assert.Equal("100", Text("HP"));
        Assert.Equal("1", Text("Coin"));
        Assert.True(Shown("BingoController"));
    }

    [Fact]
    public void ExploreTrackTakesBoxesInOrderWhenTheRequirementIsMet()
    {
        Game.Click("StartButton");
        Roll();
        Game.Click("Ex_1");
        Assert.Equal("?", Text("Ex_1"));
        Place(1, "Ex_2");
        Assert.Equal("?", Text("Ex_2"));
        // Die 1 is still selected after Ex_2 refused it, so Ex_1 takes it.
        Game.Click("Ex_1");
        Assert.Equal("X", Text("Ex_1"));
        Assert.Equal("1", Text("Coin"));
        Assert.True(Animates("Ex_R1"));
    }

    [Fact]
    public void UpgradeTrackTakesOneDieAndOneCoinABoxInOrder()
    {
        Game.Click("StartButton");
        Roll();
        string face = Text("Dice_1");
        Place(1, "Up_1");
        Assert.True(Shown("Dice_1"));
        Game.Click("Dice_1");
        Place(2, "Ex_1");
        Place(1, "Up_2");
        Assert.Equal("0", Text("Upgrade"));
        // Die 1 was refused by Up_1 with no coin and by Up_2 out of order; after Ex_1 paid a coin,
        // Up_1 takes it.
        Game.Click("Up_1");
        Assert.Equal(face, Text("Up_1"));
        Assert.Equal(face, Text("Upgrade"));
        Assert.Equal("0", Text("Coin"));
        Assert.False(Animates("Up_R1"));
        Place(3, "Up_2");
        Assert.Equal(face, Text("Upgrade"));
    }

    [Fact]
    public void EachSacrificeBoxTakesOneDieOnce()
    {
        Game.Click("StartButton");
        Roll();
        Place(1, "Sacrifice_1");
        Assert.Equal("X", Text("Sacrifice_1"));
        Place(2, "Sacrifice_1");
        Assert.True(Shown("Dice_2"));
        Game.Click("Sacrifice_2");
        Assert.False(Shown("Dice_2"));
        ToBattle();
        // Each sacrifice adds 100 to the boss: 400 + 2 × 100 = 600.
        Assert.Equal("600", Text("BossHP"));
    }

    [Fact]
    public void RewardsRaiseTheirValuesWithTheirSounds()
    {
        Game.Click("StartButton");
        Roll();
        Place(1, "Dungeon_A1");
        Place(2, "Ex_1");
        Assert.Contains("♪ GOLD", Output);
        Assert.Contains("코인 +1", Output);
        Place(3, "Ex_2");
        // Ex_2 gives back the roll the first roll spent: 4 + 1 = 5.
        Assert.Equal("5", Text("Roll"));
        Place(4, "Ex_3");
        Assert.Equal("Lv.2", Text("Level"));
        Assert.Contains("♪ LEVEL", Output);
        Roll();
        Place(1, "Ex_4");
        Assert.Equal("100", Text("HP"));
        Assert.Contains("♪ HP", Output);
        Assert.Contains("♪ CLICK", Output);
        Assert.Contains("♪ PUT_DICE", Output);
    }

    [Fact]
    public void WatchedAdRerollsAllDiceOnceWithoutSpendingARoll()
    {
        Game.Click("StartButton");
        for (int i = 0; i < 5; i++)
        {
            Roll();
        }
        Assert.True(Shown("ADButton"));
        Game.Click("Dice_1");
        Game.Click("ADButton");
        Assert.True(Shown("ADPanel"));
        Game.Click("WatchAD");
        Assert.True(Gpm.adReward);
        Assert.False(Shown("ADPanel"));
        Assert.False(GameObject.Find("ADButton").GetComponent<Button>().interactable);
        Assert.Equal("", Text("Roll"));
        Assert.Equal(1, Scale("Dice_1"));
        Assert.Contains("♪ DICE_ROLL", Output);
    }

    [Fact]
    public void BattleGetsTheRunsHpUpgradeLevelAndSacrifices()
    {
        Game.Click("StartButton");
        Roll();
        Place(1, "Dungeon_B1");
        Place(2, "Ex_1");
        string face = Text("Dice_3");
        Place(3, "Up_1");
        Place(4, "Sacrifice_1");
        ToBattle();
        // Dungeon_B1 costs 20 HP, Ex_1 pays the coin Up_1 spends on die 3's face, and one
        // sacrifice gives 400 + 100 = 500.
        Assert.Equal(new[] { "80", face, "Lv.1", "500" }, new[] { "PlayerHP", "Upgrade", "Level", "BossHP" }.Select(Text));
    }
}
