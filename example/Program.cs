// The engine's part for the stand-in in stubs/: what each scene would hold (no Unity scene files
// exist), the frames, and typed clicks on standard input. Art is a blank Sprite or AudioClip.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// The array index is the build index that SceneManager.LoadScene takes: 0 boot, 1 main, 2
    /// board, 3 battle, matching LoadScene(1) in GamePublicManager.Start and LoadScene(2) in
    /// MainMenu.GameStart.
    /// </summary>
    static readonly Action[] Scenes = { BootScene, MainScene, BoardScene, BattleScene };

    // 보드 배치: "?"는 0 이상(아무 주사위 하나), ">4"는 ≥4, "<2"는 ≤2, "3"과 "33"은 일치.
    // 보상: c 코인, h 체력 회복, l 레벨, r 굴림, "-" 없음.
    static readonly string[] QuestCells = { "?", "?", "?", ">4", "?", "<2", "3", "33", "?" };
    static readonly string[] QuestLines = { "c2", "r1", "l1", "h", "c1", "r1", "l1" };  // RA RB RC R1 R2 R3 RX
    /// <summary>
    /// Same layout as the quest board: nine cells read row by row, then seven line rewards in the
    /// order of the names array in Grid.
    /// </summary>
    static readonly string[] DungeonCells = { "?", "?", "?", "?", "?", ">4", "?", "<2", "33" };
    static readonly string[] DungeonLines = { "h", "c2", "r1", "c1", "l1", "h", "c3" };
    /// <summary>
    /// The three ten-entry tables are read by the same index i in BoardScene's loop, so Ex_(i+1)
    /// pairs ExploreBoxes[i] with ExploreRewards[i], and Up_(i+1) gets UpgradeRewards[i].
    /// </summary>
    static readonly string[] ExploreBoxes = { "?", "?", "?", "?", ">4", "<3", "5", "66", "?", "1" };
    static readonly string[] ExploreRewards = { "c1", "r1", "l1", "h", "c1", "-", "c2", "l1", "-", "h" };
    static readonly string[] UpgradeRewards = { "-", "c1", "-", "l1", "r1", "-", "h", "c1", "-", "l1" };

    public static void Main()
    {
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // With a limit of 2, the whole rest of the line after the first space is the argument,
            // so "wait 1.5" gives ["wait", "1.5"] and a bare "click" gives one word and falls to
            // the help text.
            string[] words = line.Trim().Split(' ', 2);
            if (words[0] == "click" && words.Length == 2)
            {
                Click(words[1]);
            }
            else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out float seconds))
            {
                // Each frame adds 1/32 s and the loop stops at the first time not below the end,
                // so "wait 1" runs 32 frames and "wait 0.1" runs 4.
                Engine.Run(seconds);
            }
            else if (words[0] != "")
            {
                Console.WriteLine("commands: click NAME, wait SECONDS");
                continue;
            }
            // Also reached for a blank line, which reprints the screen without running a frame;
            // unknown commands skip it through the continue above.
            Console.WriteLine(Screen());
        }
    }

    /// <summary>Loads scene 0, runs the frame in which it opens the main screen and the one that starts it.</summary>
    public static void Boot()
    {
        // Engine.Boot clears every object and the clock before building scene 0 and running its
        // Awake calls, so calling Boot again restarts the game from nothing.
        Engine.Boot(Scenes);
        Engine.Frame();
        Engine.Frame();
        Console.WriteLine(Screen());
    }

    /// <summary>Presses the object's button in a frame, when it is active and interactable then; runs
    /// one more frame, so that a scene it loads has started.</summary>
    public static void Click(string name)
    {
        // The lookup runs inside the frame, after Start and before Update, so it sees the objects
        // as this frame's Start left them; GameObject.Find skips inactive objects, so a button
        // under a hidden parent such as ADPanel gives "nothing to press".
        Engine.Frame(() =>
        {
            Button button = GameObject.Find(name)?.GetComponent<Button>();
            if (button == null || !button.interactable)
            {
                Console.WriteLine("(" + name + ": nothing to press)");
                return;
            }
            button.onClick.Invoke();
        });
        // A LoadScene call made by the click only takes effect at the end of the first frame; this
        // second frame runs Start for the new scene's components.
        Engine.Frame();
    }

    /// <summary>Each active text as name=text, * on an enlarged die, bars, and the roll and ad buttons.</summary>
    public static string Screen()
    {
        List<string> shown = new List<string>();
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text != ""))
        {
            // A text named "Text" is a button's label child, so it is listed under the button's
            // name: the label of cell Quest_B2 shows as "Quest_B2=...".
            Transform owner = text.name == "Text" ? text.transform.parent : text.transform;
            shown.Add(owner.name + "=" + text.text + (owner.localScale.x > 1 ? "*" : ""));
        }
        // A bar's fill is shown as its x scale with two decimals, e.g. "HPBar=0.50"; only active
        // bars are found.
        foreach (Image bar in UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.name.EndsWith("Bar")))
        {
            shown.Add(bar.name + "=" + bar.transform.localScale.x.ToString("0.00"));
        }
        GameObject roll = GameObject.Find("RollButton");
        if (roll != null)
        {
            Button ad = GameObject.Find("ADButton")?.GetComponent<Button>();
            shown.Add("RollButton=" + roll.GetComponent<Image>().sprite.name);
            // ADButton counts as hidden when it is inactive, since Find then returns null.
            shown.Add("ADButton=" + (ad == null ? "hidden" : ad.interactable ? "on" : "off"));
        }
        // A line for the named texts, then one for each group of names such as Quest_A1..Quest_C3.
        return string.Join("\n", shown.GroupBy(s => s.Split('=')[0].Contains('_') ? s.Split('_')[0] : "")
            .Select(group => string.Join(" ", group)));
    }

    static GameObject Make(string name, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
        {
            // Objects made without a parent stay roots, which is what Engine.Load checks for
            // DontDestroyOnLoad.
            g.transform.parent = parent.transform;
        }
        return g;
    }

    static Text Label(string name, string text = "", GameObject parent = null)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Bar(string name, GameObject parent = null)
    {
        return Make(name, parent).AddComponent<Image>();
    }

    /// <summary>A button; with a label it gets a child "Text", as the cells and dice have.</summary>
    static GameObject ButtonObject(string name, UnityAction onClick, string label = null, GameObject parent = null)
    {
        GameObject g = Make(name, parent);
        // The Image is added before the Button, so GetComponent<Image>() finds the sprite and
        // colour holder that Screen, RollButton's sprite and the box Change methods use.
        g.AddComponent<Image>();
        Button button = g.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        if (label != null)
        {
            Label("Text", label, g);
        }
        return g;
    }

    /// <summary>A box or die whose button calls the method that click picks from its component.</summary>
    static T Box<T>(string name, Func<T, UnityAction> click) where T : Component, new()
    {
        // The empty label still makes the child "Text" that UpgradeBox_Property and
        // SacrificeProperty look up with transform.Find in Awake or on a change.
        GameObject g = ButtonObject(name, null, "");
        T box = g.AddComponent<T>();
        // The listener can only be bound once the component exists: for b => b.EnableBingoBox,
        // click(box) returns that box's own EnableBingoBox as the button's action.
        g.GetComponent<Button>().onClick.AddListener(click(box));
        return box;
    }

    static void BootScene()
    {
        // GamePublicManager's Awake marks this object with DontDestroyOnLoad, so SaveManager,
        // being on the same object, survives every later scene load too.
        GameObject gpm = Make("GamePublicManager");
        gpm.AddComponent<GamePublicManager>();
        gpm.AddComponent<SaveManager>();
    }

    static void MainScene()
    {
        MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
        ButtonObject("StartButton", menu.GameStart, "게임 시작");
    }

    static void BoardScene()
    {
        // The components that look up "BingoController" in Awake still find it even though they
        // are built later, because Engine.Load runs Awake only after the whole scene has been
        // built.
        BingoController bc = Make("BingoController").AddComponent<BingoController>();
        bc.hp_text = Label("HP");
        bc.hp_bar = Bar("HPBar");
        bc.coin_text = Label("Coin");
        bc.upgrade_text = Label("Upgrade");
        bc.roll_text = Label("Roll");
        bc.level_text = Label("Level");
        // The sprite names are what Screen prints for RollButton, so "roll" or "battle" shows
        // which sprite is set.
        bc.roll_btn_sprite = new Sprite { name = "roll" };
        bc.battle_btn_sprite = new Sprite { name = "battle" };
        bc.roll_button = ButtonObject("RollButton", bc.RollDice);
        bc.roll_button.GetComponent<Image>().sprite = bc.roll_btn_sprite;
        bc.adRewardBtn = ButtonObject("ADButton", bc.ShowADRewardUI);
        bc.adRewardUI = Make("ADPanel");
        ButtonObject("WatchAD", bc.ShowRewardedAd, "광고 보기", bc.adRewardUI);
        ButtonObject("CloseAD", bc.ShowADRewardUI, "닫기", bc.adRewardUI);
        // Deactivated after its two buttons are made, so WatchAD and CloseAD are inactive in the
        // hierarchy and cannot be found or clicked until the panel is shown.
        bc.adRewardUI.SetActive(false);
        GameObject sfx = Make("SFXManager");
        sfx.AddComponent<AudioSource>();
        // Clips<SfxClip>() yields one named clip per enum member, in the order PlaySFX indexes by
        // enum value.
        sfx.AddComponent<SFXManager>().clips = Clips<SfxClip>();
        GameObject boardSfx = Make("BoardSFXManager");
        boardSfx.AddComponent<AudioSource>();
        boardSfx.AddComponent<BoardBoxSFXManager>().clips = Clips<BoardSfxClip>();

        Grid("Quest", QuestCells, QuestLines);
        Grid("Dungeon", DungeonCells, DungeonLines);
        for (int i = 0; i < 10; i++)
        {
            BoardBox_Property ex = Box<BoardBox_Property>("Ex_" + (i + 1), b => b.EnableBoardBox);
            // The out arguments write straight into the component's fields before Awake runs, so
            // Awake sees the requirement set here.
            Need(ExploreBoxes[i], out ex.requireNumber, out ex.condition);
            Reward(ex, ExploreRewards[i]);
            Make("Ex_R" + (i + 1)).AddComponent<Animator>();
            Reward(Box<UpgradeBox_Property>("Up_" + (i + 1), b => b.EnableUpgradeBox), UpgradeRewards[i]);
            Make("Up_R" + (i + 1)).AddComponent<Animator>();
        }
        for (int i = 0; i < 4; i++)
        {
            Box<SacrificeProperty>("Sacrifice_" + (i + 1), b => b.EnableSacrificeBox);
            Box<Dice_Property>("Dice_" + (i + 1), b => b.SelectDice);
        }
    }

    static void Grid(string tag, string[] cells, string[] lines)
    {
        for (int i = 0; i < cells.Length; i++)
        {
            // Row letter from i / 3 and column from i % 3: i = 4 gives 'A' + 1 = 'B' and 1 + 1 =
            // 2, so "Quest_B2"; the nine cells run A1..C3.
            BingoBox_Property cell = Box<BingoBox_Property>(tag + "_" + (char)('A' + i / 3) + (1 + i % 3), b => b.EnableBingoBox);
            Need(cells[i], out cell.requireNumber, out cell.condition);
        }
        string[] names = { "RA", "RB", "RC", "R1", "R2", "R3", "RX" };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject line = Make(tag + "_" + names[i]);
            line.AddComponent<Animator>();
            // Reward fields are set before Awake, since Awake runs only after the scene is built.
            Reward(line.AddComponent<BingoReward_Property>(), lines[i]);
        }
    }

    static void Need(string text, out int number, out CONDITION condition)
    {
        // Traces: "?" gives 이상 with 0, so any die fits; ">4" trims to "4", giving 이상 4; "<2" gives
        // 이하 2; "33" gives 일치 33. An empty text would throw at text[0].
        condition = text == "?" || text[0] == '>' ? CONDITION.이상 : text[0] == '<' ? CONDITION.이하 : CONDITION.일치;
        number = text == "?" ? 0 : int.Parse(text.TrimStart('>', '<'));
    }

    /// <summary>Sets the inspector reward fields that each box and line component has.</summary>
    static void Reward(dynamic box, string reward)
    {
        // Amount is the digits after the first letter: "c2" sets coin_UP = 2 and "h" sets only
        // hp_UP; "-" matches no case, so the fields keep their defaults. The fields are bound at
        // run time, so each target type needs fields with exactly these names.
        int amount = reward.Length > 1 ? int.Parse(reward.Substring(1)) : 0;
        switch (reward[0])
        {
            case 'c': box.coin_UP = amount; break;
            case 'h': box.hp_UP = true; break;
            case 'l': box.lv_UP = amount; break;
            case 'r': box.roll_UP = amount; break;
        }
    }

    static AudioClip[] Clips<T>() where T : Enum
    {
        // Enum.GetNames orders names by value; SfxClip's default values 0..3 keep that equal to
        // the index PlaySFX uses.
        return Enum.GetNames(typeof(T)).Select(n => new AudioClip { name = n }).ToArray();
    }

    static void BattleScene()
    {
        BattleController bc = Make("BattleController").AddComponent<BattleController>();
        bc.level = Label("Level");
        bc.level_help = Label("LevelHelp");
        bc.upgrade = Label("Upgrade");
        bc.bossUI = Make("BossUI");
        bc.boss_HP_TEXT = Label("BossHP", "", bc.bossUI);
        bc.boss_HP_BAR = Bar("BossHPBar", bc.bossUI);
        bc.boss_HP_BAR2 = Bar("BossTrailBar", bc.bossUI);
        bc.player_HP_TEXT = Label("PlayerHP");
        bc.player_HP_BAR = Bar("PlayerHPBar");
        bc.player_STEMINA_BAR = Bar("StaminaBar");
        bc.boss = Make("Boss");
        bc.boss.AddComponent<Animator>();
        // Both fighters get the controller reference here, before Awake, because their attack
        // methods call into it.
        bc.boss.AddComponent<BossController>().battleController = bc;
        bc.player = Make("Player");
        bc.player.AddComponent<Animator>();
        bc.player.AddComponent<PlayerController>().battleController = bc;
        bc.endUI = Make("EndUI");
        bc.gameResult = Label("Result", "", bc.endUI);
        bc.scoreIndicator = Label("Score", "", bc.endUI);
        bc.highsScoreIndicator = Label("HighScore", "", bc.endUI);
        ButtonObject("BackButton", bc.BackToMain, "메인으로", bc.endUI);
        // Hidden after its children are built, so Result, Score, HighScore and BackButton stay out
        // of Screen and Find until EndUI is activated.
        bc.endUI.SetActive(false);
    }
}
