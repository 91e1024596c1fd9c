/*
 * Runs the boss fight. Start reads hp, upgrade, level and sacrifice from the GamePublicManager
 * object and derives player damage, attack interval and boss max HP from them. While the state is
 * PLAY, each frame runs a boss timer and a player timer. When a timer fires, it only sends
 * "BossAttackStart" or "PlayerAttackStart" to the boss or player object; HP changes when
 * BossAttack or PlayerAttack is called, and each of these is followed by CheckDeath. CheckDeath
 * ends the fight once, computes a score, saves it through the SaveManager on the same manager
 * object and swaps the boss panel for the end panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BattleController : MonoBehaviour
{
    private enum GAME_STATE
    {
        PLAY, END
    }
    /// <summary>
    /// Gates the attack timers in Update and makes CheckDeath's ending branches run at most once.
    /// </summary>
    private GAME_STATE gameState;
    public int boss_HP;
    public int boss_MaxHP = 400;
    public int boss_AttackDmg = 5;
    public float boss_AttackSpd = 2.0f;
    public int player_HP;
    public int player_Upgrade;
    public int player_AttackDmg;
    public int player_Level;
    public float player_AttackSpd = 3.0f;
    public int score;

    public GameObject boss, player;

    public Text level, level_help, upgrade;
    public Image boss_HP_BAR, boss_HP_BAR2;
    public Text boss_HP_TEXT;
    public Image player_HP_BAR;
    public Text player_HP_TEXT;
    public Image player_STEMINA_BAR;
    private GameObject gpm;
    private float boss_temp_time;
    private float player_temp_time;

    public GameObject bossUI, endUI;
    public Text gameResult;
    public Text scoreIndicator;
    public Text highsScoreIndicator;
    // Use this for initialization
    void Start()
    {
        gpm = GameObject.Find("GamePublicManager");
        var gpm_manager = gpm.GetComponent<GamePublicManager>();
        player_HP = gpm_manager.hp;
        player_Upgrade = gpm_manager.upgrade;
        // Damage per player hit is upgrade + 1; for example, upgrade 6 deals 7.
        player_AttackDmg = (player_Upgrade + 1);
        player_Level = gpm_manager.level;
        // Attack interval in seconds: level 1 gives (110 - 10) / 24 ≈ 4.17 and level 5 gives 60 /
        // 24 = 2.5. At level 11 the interval reaches 0, and above that it becomes negative.
        player_AttackSpd = (110f - player_Level * 10) / 24f;
        // Each sacrifice adds 100 boss HP, so 2 sacrifices raise the default 400 to 600.
        boss_MaxHP += gpm_manager.sacrifice * 100;
        boss_HP = boss_MaxHP;
        

        // UI
        level.text = "Lv." + player_Level;
        level_help.text = $"{player_AttackSpd:F1}초마다 공격";
        upgrade.text = player_Upgrade.ToString();
        Player_UpdateHpIndicator();
        Boss_UpdateHpIndicator();

        boss_temp_time = Time.time;
        player_temp_time = Time.time;
        gameState = GAME_STATE.PLAY;
        // Runs once here so a fight entered with player HP already at 0 or below ends immediately.
        CheckDeath();
    }

    // Update is called once per frame
    void Update()
    {
        // boss_HP_BAR2 is a trailing bar. It shrinks by 0.1 scale units per second until it is no
        // wider than the real bar, and it is clamped at 0.
        if(boss_HP_BAR2.transform.localScale.x < 0)
        {
            boss_HP_BAR2.transform.localScale = new Vector3(0f, 1f ,1f);
        }else if (boss_HP_BAR2.transform.localScale.x > boss_HP_BAR.transform.localScale.x)
        {
            boss_HP_BAR2.transform.localScale -= new Vector3(0.1f, 0f, 0f)*Time.deltaTime;
        }
        if (gameState == GAME_STATE.PLAY)
        {
            // Each timer compares against its own last firing time, so each side fires at most
            // once per frame even after a long frame.
            if (boss_temp_time + boss_AttackSpd < Time.time)
            {
                BossAttackReady();
                boss_temp_time = Time.time;
            }
            // The stamina bar grows from 0 to 1 over one attack interval and drops back when
            // player_temp_time is reset below.
            player_STEMINA_BAR.transform.localScale = new Vector3((Time.time - player_temp_time) / player_AttackSpd, 1f, 1f);
            if (player_temp_time + player_AttackSpd < Time.time)
            {
                PlayerAttackReady();
                player_temp_time = Time.time;
            }

        }
    }
    /// <summary>
    /// Applies one boss hit of boss_AttackDmg and then checks whether the fight has ended.
    /// </summary>
    public void BossAttack()
    {
        player_HP -= boss_AttackDmg;
        Player_UpdateHpIndicator();
        CheckDeath();
    }
    public void BossAttackReady()
    {
        boss.SendMessage("BossAttackStart");
    }
    /// <summary>
    /// Applies one player hit of player_AttackDmg and then checks whether the fight has ended.
    /// </summary>
    public void PlayerAttack()
    {
        boss_HP -= player_AttackDmg;
        Boss_UpdateHpIndicator();
        CheckDeath();
    }
    public void PlayerAttackReady()
    {
        player.SendMessage("PlayerAttackStart");
    }
    /// <summary>
    /// Reads the high score from SaveManager, so it must run after ScoreUpdate to show a newly
    /// beaten record.
    /// </summary>
    public void UpdateEndUI(string gameResult)
    {
        bossUI.SetActive(false);
        endUI.SetActive(true);
        this.gameResult.text = gameResult;
        scoreIndicator.text = "점수 " + score;
        highsScoreIndicator.text = "최고점수 " + gpm.GetComponent<SaveManager>().state.highScore;
    }
    /// <summary>
    /// Replaces the stored high score only when it is strictly beaten, always adds the score to the
    /// accumulated total, then saves.
    /// </summary>
    public void ScoreUpdate()
    {
        int originalHighScore = gpm.GetComponent<SaveManager>().state.highScore;
        if (originalHighScore< score)
        {
            gpm.GetComponent<SaveManager>().state.highScore = score;
        }
        gpm.GetComponent<SaveManager>().state.accumulatedScore += score;
        gpm.GetComponent<SaveManager>().Save();
    }
    public void CheckDeath()
    {
        if (gameState == GAME_STATE.END)
        {
            return;
        }

        // The player's loss is checked first, so if both sides are at 0 in the same check the
        // fight counts as a defeat.
        if (player_HP <= 0)
        {
            player_HP = 0;
            Player_UpdateHpIndicator();
            gameState = GAME_STATE.END;
            player.SendMessage("PlayerDeath");
            boss.SendMessage("BossWin");
            // The losing score is the damage dealt. For example, a boss max of 600 with 250 left
            // gives 350.
            score = boss_MaxHP - boss_HP;
            // An ad reward halves the score with integer division, so 351 becomes 175.
            if (gpm.GetComponent<GamePublicManager>().adReward){
                score /=2;
            }
            ScoreUpdate();
            UpdateEndUI("패배");
            return;
        }
        
        if (boss_HP <= 0)
        {
            gameState = GAME_STATE.END;
            boss.SendMessage("BossDeath");
            boss_HP = 0;
            Boss_UpdateHpIndicator();
            player.SendMessage("PlayerWin");
            // The winning score is boss max HP plus remaining player HP; for example, 400 + 35
            // gives 435.
            score = boss_MaxHP+ player_HP;
            if (gpm.GetComponent<GamePublicManager>().adReward){
                score /=2;
            }
            // The win count rises before ScoreUpdate, so the same Save call persists it.
            gpm.GetComponent<SaveManager>().state.win++;
            ScoreUpdate();
            UpdateEndUI("승리!");
            return;
        }
    }
    /// <summary>
    /// Copies the current player and boss HP back to the manager.
    /// </summary>
    public void TransmitValue()
    {
        GamePublicManager gpm_manager = gpm.GetComponent<GamePublicManager>();
        gpm_manager.hp = player_HP;
        gpm_manager.boss_hp= boss_HP;
    }
    public void Player_UpdateHpIndicator()
    {
        player_HP_TEXT.text = player_HP.ToString();
        if (player_HP > 0)
        {
            // The player bar is scaled against a fixed 100, so 40 HP draws a bar at 0.4 width.
            player_HP_BAR.transform.localScale = new Vector3(player_HP / 100f, 1f, 1f);
        }
        else
        {
            player_HP_BAR.transform.localScale = new Vector3(0, 1f, 1f);
        }
    }
    public void Boss_UpdateHpIndicator()
    {
        boss_HP_TEXT.text = boss_HP.ToString();
        if (boss_HP > 0)
        {
            // The boss bar is scaled against boss_MaxHP, so 300 of 600 HP draws a bar at 0.5
            // width.
            boss_HP_BAR.transform.localScale = new Vector3(boss_HP / (float)boss_MaxHP, 1f, 1f);
        }
        else
        {
            boss_HP_BAR.transform.localScale = new Vector3(0, 1f, 1f);
        }
    }
    public void BackToMain()
    {
        // Loads the scene at build index 1.
        SceneManager.LoadScene(1);
    }
}
