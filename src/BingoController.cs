/*
 * Drives the dice board scene: four dice are rolled, selected and placed onto two 3×3 bingo grids,
 * two 10-cell boards and four sacrifice slots. Each placement changes the coin, hp, roll, level,
 * upgrade or sacrifice counters. Scene objects report clicks here through SendMessage. Each Enable
 * handler checks the selected dice, hides them, applies rewards through GetReward and plays a
 * sound. When rolls run out, the roll button turns into a battle button, and ToBattleField copies
 * the counters to GamePublicManager before loading the battle scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


public class BingoController : MonoBehaviour {
    Bingo questBingo;
    Bingo dungeonBingo;
    Board exploreBoard;
    Board upgradeBoard;
    public Text hp_text;
    public Text coin_text;
    public Text upgrade_text;
    public Text roll_text;
    public Text level_text;
    public Image hp_bar;
    public Sprite roll_btn_sprite;
    public Sprite battle_btn_sprite;
    public GameObject roll_button;
    public GameObject sfxManager;
    public GameObject boardSFXManager;
    private GameObject gpm;
    public GameObject adRewardBtn;
    public GameObject adRewardUI;


    private int coin = 0;
    private int upgrade = 0;
    private int sacrifice = 0;
    private List<GameObject> sacrificeList = new List<GameObject>();
    private List<GameObject> diceGameObjectList = new List<GameObject>();
    /// <summary>
    /// Selected dice in click order; dice stay selected together only while they show the same
    /// number.
    /// </summary>
    List<Dice> selectDiceList = new List<Dice>();
    /// <summary>
    /// Indexed by dice slot; an entry counts only while that slot's GameObject is active.
    /// </summary>
    Dice[] diceList = new Dice[4];
    /// <summary>
    /// 100 means full health; the HP bar is drawn at hp / 100 width.
    /// </summary>
    private int hp = 100;
    /// <summary>
    /// Rolls left; when this reaches 0 the roll button switches to the battle sprite and the ad
    /// button appears.
    /// </summary>
    private int roll = 5;
    private int level = 1;
    int diceCount = 4;

    // Use this for initialization
    void Start() {
        gpm = GameObject.Find("GamePublicManager");
        boardSFXManager = GameObject.Find("BoardSFXManager");
        sfxManager = GameObject.Find("SFXManager");

        // These constructors look up scene objects whose property components already built their
        // models in Awake.
        questBingo = new Bingo("Quest", 3);
        dungeonBingo = new Bingo("Dungeon", 3);
        exploreBoard = new Board("Ex", 10);
        upgradeBoard = new Board("Up", 10);

        sacrificeList = GetSacrificeList("Sacrifice", 4);

        AllIndicatorUpdate();
        GetDiceList("Dice");
        // Starts with every die hidden, so the first RollDice fills all four slots.
        ResetDiceList();
        adRewardBtn.SetActive(false);
        // Clears the ad reward each time this scene starts, so a halved score only follows an ad
        // watched in this round.
        gpm.GetComponent<GamePublicManager>().adReward = false;
        Advertisement.Initialize("YOUR_GAME_ID", false);
    }

    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// Hands the counters to GamePublicManager, where BattleController.Start reads them after scene
    /// 3 loads.
    /// </summary>
    private void ToBattleField(){
        var gpm_manager = gpm.GetComponent<GamePublicManager>();
        gpm_manager.hp = hp;
        gpm_manager.upgrade = upgrade;
        gpm_manager.level = level;
        gpm_manager.sacrifice = sacrifice;
        SceneManager.LoadScene(3);
    }

    private List<GameObject> GetSacrificeList(string tag, int number) {
        List<GameObject> temp_list = new List<GameObject>();
        for (int i = 0; i < number; i++) {
            temp_list.Add(GameObject.Find(tag + "_" + (i + 1)));

        }
        return temp_list;
    }


    public void ShowADRewardUI(){
        adRewardUI.SetActive(!adRewardUI.activeSelf);
    }
    public void DisableRewardBtn(){
        adRewardUI.SetActive(false);
        adRewardBtn.GetComponent<Button>().interactable = false;
    }
    /// <summary>
    /// Does nothing when the rewarded video isn't ready; HandleShowResult runs once the ad closes.
    /// </summary>
    public void ShowRewardedAd(){
        if(Advertisement.IsReady("rewardedVideo")){
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideo", options);
        }
    }
    private void HandleShowResult(ShowResult result){
        switch (result) {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // Only a finished ad grants the reroll and sets adReward, which later halves the
                // battle score.
                gpm.GetComponent<GamePublicManager>().adReward = true;
                RollAllDice_ADreward();
                DisableRewardBtn();
                sfxManager.SendMessage("PlaySFX", SfxClip.DICE_ROLL);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
            }
    }
    /// <summary>
    /// Rerolls every slot, including dice still on the table, without spending a roll, and clears
    /// any selection.
    /// </summary>
    public void RollAllDice_ADreward(){
        ResetSizeOfAllDice();
        selectDiceList.Clear();
        for (int i = 0; i < diceCount; i++) {
            diceGameObjectList[i].SetActive(true);
            // Random.Range with int bounds excludes the maximum, so faces run from 1 to 6.
            diceList[i] = new Dice(i, Random.Range(1, 7));
            StartCoroutine("DisplayNumberRoll", diceList[i]);
        }
    }
    /// <summary>
    /// Spends one roll and refills only the hidden slots, those whose dice were placed, so unplaced
    /// dice keep their numbers. With no rolls left, the same button starts the battle.
    /// </summary>
    public void RollDice() {
        if (roll > 0) {
            GetRoll(-1);
            for (int i = 0; i < diceCount; i++) {
                if (!diceGameObjectList[i].activeSelf) {
                    diceGameObjectList[i].SetActive(true);
                    diceList[i] = new Dice(i, Random.Range(1, 7));
                    StartCoroutine("DisplayNumberRoll", diceList[i]);
                }
            }
        } else {
            ToBattleField();
        }
    }
    /// <summary>
    /// Shows a random face every frame for one second, then the real value. The real number is
    /// already stored in diceList, so game logic never reads this text.
    /// </summary>
    IEnumerator DisplayNumberRoll(Dice dice) {
        Text temp_text = diceGameObjectList[dice.diceIndex].transform.Find("Text").GetComponent<Text>();
        float temp_time = Time.time;
        while (temp_time + 1 > Time.time) {
            temp_text.text = Random.Range(1, 7).ToString();
            yield return new WaitForEndOfFrame();
        }
        temp_text.text = dice.number.ToString();
    }
    private void GetDiceList(string tag) {
        for (int i = 0; i < diceCount; i++) {
            diceGameObjectList.Add(GameObject.Find(tag + "_" + (i + 1)));
        }
    }
    /// <summary>
    /// Joins the selected numbers into one string: two 4s give "44" and a single 6 gives "6". An
    /// empty selection gives "99".
    /// </summary>
    private string SelectDiceValue() {
        string temp_number = string.Empty;
        for (int i = 0; i < selectDiceList.Count; i++) {
            temp_number += selectDiceList[i].number;
        }
        Debug.Log(temp_number);
        temp_number = temp_number == string.Empty ? "99" : temp_number;
        return temp_number;
    }
    private void ResetDiceList() {
        for (int i = 0; i < diceCount; i++) {
            diceGameObjectList[i].SetActive(false);
        }
        diceList = new Dice[diceCount];
        selectDiceList.Clear();
    }
    /// <summary>
    /// Clicking a selected die deselects it. A die showing the same number as the last selected one
    /// joins the selection; any other die starts a new one. For example, 3 then 3 gives "33", and a
    /// 5 after that leaves only the 5.
    /// </summary>
    private void SelectDice(int diceIndex) {
        boardSFXManager.SendMessage("PlaySFX", BoardSfxClip.CLICK);
        for (int i = 0; i < selectDiceList.Count; i++) {
            if (selectDiceList[i].diceIndex == diceIndex) {
                ResetSizeOfDice(diceIndex);
                selectDiceList.RemoveAt(i);
                return;
            }
        }
        bool flag = false;
        if (selectDiceList.Count == 0) {
            flag = true;
        } else if (selectDiceList[selectDiceList.Count - 1].number == diceList[diceIndex].number) {
            flag = true;
        }
        if (!flag) {
            ResetSizeOfAllDice();
            selectDiceList.Clear();
        }
        IncreaseSizeOfDice(diceIndex);
        selectDiceList.Add(diceList[diceIndex]);
    }

    private void IncreaseSizeOfDice(int i) {
        diceGameObjectList[i].transform.localScale = new Vector3(1, 1, 1) * 2;
    }

    /// <summary>
    /// Hides the placed dice so the next RollDice refills exactly those slots.
    /// </summary>
    private void DeactivateSelectDice() {
        for (int i = 0; i < selectDiceList.Count; i++) {
            diceGameObjectList[selectDiceList[i].diceIndex].SetActive(false);
        }
        ResetSizeOfAllDice();
        selectDiceList.Clear();
    }
    private void ResetSizeOfDice(int i) {
        diceGameObjectList[i].transform.localScale = new Vector3(1, 1, 1);
    }

    private void ResetSizeOfAllDice() {
        for (int i = 0; i < diceCount; i++) {
            ResetSizeOfDice(i);
        }
    }
    /// <summary>
    /// Needs an unused slot and exactly one selected die; the die's number doesn't matter.
    /// </summary>
    public void EnableSacrificeBox(int index) {
        if (sacrificeList[index].GetComponent<SacrificeProperty>().useable && selectDiceList.Count == 1) {
            sacrifice++;
            Debug.Log("Sacrificed " + selectDiceList[0].number + "!");
            sacrificeList[index].GetComponent<SacrificeProperty>().useable = false;
            DeactivateSelectDice();
            sacrificeList[index].SendMessage("EnableSacrificeBoxChange");
            boardSFXManager.SendMessage("PlaySFX", BoardSfxClip.PUT_DICE);
        }
    }
    /// <summary>
    /// Upgrade cells fill in order: cell 0 first, then only a cell whose previous cell is filled.
    /// Each costs one coin and raises upgrade by the placed die's number; for example, a 4 with 2
    /// coins leaves 1 coin and adds 4.
    /// </summary>
    public void EnableUpgradeBox(int index) {
        bool match = false;
        if (!upgradeBoard.boardBoxList[index].enabled && coin > 0 && selectDiceList.Count == 1) {
            if (index == 0) {
                match = true;
            } else if (upgradeBoard.boardBoxList[index - 1].enabled == true) {
                match = true;
            }
            if (match) {
                // The number is read before DeactivateSelectDice clears the selection.
                int temp_number = selectDiceList[0].number;
                DeactivateSelectDice();
                upgradeBoard.boardBoxList[index].enabled = true;
                // GetReward returns true only for a non-empty reward, so the "_R" marker animates
                // only on cells that pay something.
                if (GetReward(upgradeBoard.boardBoxList[index].rewardClass)) {
                    GameObject.Find(upgradeBoard.tag + "_R" + (index + 1)).GetComponent<Animator>().SetBool("Enable", true);
                }
                GetCoin(-1);
                GetUpgrade(temp_number);
                upgradeBoard.boardBoxList[index].gameObject.SendMessage("EnableUpgradeBoxChange", temp_number);
                boardSFXManager.SendMessage("PlaySFX", BoardSfxClip.PUT_DICE);
            }
        }
    }
    /// <summary>
    /// Explore cells also fill in order, but accept any selection whose joined value satisfies the
    /// cell's RequireNumber.
    /// </summary>
    public void EnableBoardBox(int index) {
        bool match = false;
        if (exploreBoard.boardBoxList[index].enabled) {
            return;
        }
        if (index == 0) {
            match = true;
        } else if (exploreBoard.boardBoxList[index - 1].enabled == true) {
            match = true;
        }
        if (match && exploreBoard.boardBoxList[index].requireNumber.Match(SelectDiceValue())) {
            DeactivateSelectDice();
            exploreBoard.boardBoxList[index].enabled = true;
            if (GetReward(exploreBoard.boardBoxList[index].rewardClass)) {
                GameObject.Find(exploreBoard.tag + "_R" + (index + 1)).GetComponent<Animator>().SetBool("Enable", true);
            }
            exploreBoard.boardBoxList[index].gameObject.SendMessage("EnableBoardBoxChange");
            boardSFXManager.SendMessage("PlaySFX", BoardSfxClip.PUT_DICE);
        }
    }
    public void EnableBingoBox(GameObject bingoBoxGameobject) {
        // The name prefix chooses the grid, so "Dungeon_B2" uses dungeonBingo; any other prefix
        // does nothing.
        string tag = GetTag(bingoBoxGameobject.name);
        int boxIndex;
        switch (tag) {
            case "Quest":
                boxIndex = FindIndexOfBox(questBingo.bingoBoxList, bingoBoxGameobject);
                if (questBingo.bingoBoxList[boxIndex].enabled || !questBingo.bingoBoxList[boxIndex].requireNumber.Match(SelectDiceValue())) {
                    return;
                }
                questBingo.bingoBoxList[boxIndex].gameObject.SendMessage("EnableBingoBoxChange");
                DeactivateSelectDice();
                questBingo.bingoBoxList[boxIndex].enabled = true;
                // Only lines newly completed by this box are returned, and their rewards are
                // applied here.
                GetReward(questBingo.CalculateBingo());
                boardSFXManager.SendMessage("PlaySFX", BoardSfxClip.PUT_DICE);
            break;
            case "Dungeon":
                boxIndex = FindIndexOfBox(dungeonBingo.bingoBoxList, bingoBoxGameobject);
                if (dungeonBingo.bingoBoxList[boxIndex].enabled || !dungeonBingo.bingoBoxList[boxIndex].requireNumber.Match(SelectDiceValue())) {
                    return;
                }
                dungeonBingo.bingoBoxList[boxIndex].gameObject.SendMessage("EnableBingoBoxChange");
                dungeonBingo.bingoBoxList[boxIndex].enabled = true;
                DeactivateSelectDice();
                // A dungeon cell costs 20 hp before line rewards are applied, so a completed line
                // with an HP reward can refill it. The battle starts only if hp is still 0 or less
                // afterward.
                HpDown(20);
                GetReward(dungeonBingo.CalculateBingo());
                if (hp <= 0) {
                    ToBattleField();
                }
                boardSFXManager.SendMessage("PlaySFX", BoardSfxClip.PUT_DICE);
                break;
        }
    }
    private int FindIndexOfBox(List<BingoBox> Boxes, GameObject gameObject) {
        for (int i = 0; i < Boxes.Count; i++) {
            if (Boxes[i].gameObject == gameObject) {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns the text before the first underscore, so "Quest_A1" gives "Quest".
    /// </summary>
    private string GetTag(string name) {
        return name.Split('_')[0];
    }

    public void GetReward(List<RewardClass> rewardClasses) {
        for (int i = 0; i < rewardClasses.Count; i++) {
            GetReward(rewardClasses[i]);
        }
    }

    public bool GetReward(RewardClass reward) {
        // An all-empty reward leaves every counter untouched and reports false.
        if (reward.COIN_UP == 0 && reward.HP_UP == false && reward.LV_UP == 0 && reward.ROLLCOUNT_UP == 0) {
            return false;
        }
        GetCoin(reward.COIN_UP);
        GetHp(reward.HP_UP);
        GetLevel(reward.LV_UP);
        GetRoll(reward.ROLLCOUNT_UP);
        Debug.Log(reward.RewardText);
        return true;
    }

    // 보드에 판에 따라 코인 획득
    public void GetCoin(int num) {
        if (num == 0) {
            return;
        }
        // A negative num spends coins without playing the gold sound.
        coin += num;
        if (num > 0) {
            sfxManager.SendMessage("PlaySFX", SfxClip.GOLD);
        }
        UpdateCoinIndicator();
    }
    // 보드에 판에 따라 Hp 회복
    public void GetHp(bool flag) {
        if (!flag) {
            return;
        }
        // Restores hp to the full 100 rather than adding to it.
        hp = 100;
        sfxManager.SendMessage("PlaySFX", SfxClip.HP);
        UpdateHpIndicator();
    }
    public void HpDown(int num) {
        if (num == 0) {
            return;
        }
        // Nothing here clamps hp; the dungeon handler checks it after rewards.
        hp -= num;
        UpdateHpIndicator();
    }
    // 보드판에 따라 유물 강화
    public void GetLevel(int num) {
        if (num == 0) {
            return;
        }
        level += num;
        sfxManager.SendMessage("PlaySFX", SfxClip.LEVEL);
        UpdateLevelIndicator();
    }
    // 보드 칸에 적힌 주사위 숫자만큼 공격력 증가
    public void GetUpgrade(int num) {
        if (num == 0) {
            return;
        }
        upgrade += num;
        UpdateUpgradeIndicator();
    }
    // 보드 판에 따라 주사위를 굴릴 수 있는 카운트 증가 감소
    public void GetRoll(int num) {
        if (num == 0) {
            return;
        }
        roll += num;
        if (num > 0) {
            sfxManager.SendMessage("PlaySFX", SfxClip.HP);
        }
        // A positive count brings back the roll sprite, covering rolls regained after reaching 0.
        if (roll > 0) {
            roll_button.GetComponent<Image>().sprite = roll_btn_sprite;
        } else {
            adRewardBtn.SetActive(true);
            roll_button.GetComponent<Image>().sprite = battle_btn_sprite;
        }
        UpdateRollIndicator();
    }
    public void AllIndicatorUpdate() {
        UpdateCoinIndicator();
        UpdateHpIndicator();
        UpdateRollIndicator();
        UpdateLevelIndicator();
        UpdateUpgradeIndicator();
    }
    public void UpdateCoinIndicator() {
        coin_text.text = coin.ToString();
    }
    public void UpdateHpIndicator() {
        hp_text.text = hp.ToString();
        hp_bar.transform.localScale = new Vector3(hp / 100f, 1f, 1f);
    }
    public void UpdateRollIndicator() {
        // Zero rolls show an empty label instead of "0".
        if (roll == 0) {
            roll_text.text = string.Empty;
        } else {
            roll_text.text = roll.ToString();
        }
    }
    public void UpdateLevelIndicator() {
        level_text.text = "Lv." + level;
    }
    public void UpdateUpgradeIndicator() {
        upgrade_text.text = upgrade.ToString();
    }
}
