using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade track cell; like BoardBox_Property its model is a BingoBox, which needs no requirement
/// here: any one die fits.
/// </summary>
public class UpgradeBox_Property : MonoBehaviour
{
    public bool hp_UP;
    public int coin_UP;
    public int lv_UP;
    public int roll_UP;
    public BingoBox upgradeBox;
    private Text textIndicator;
    private GameObject bingoController;
    void Awake()
    {
        bingoController = GameObject.Find("BingoController");
        textIndicator = transform.Find("Text").GetComponent<Text>();
        upgradeBox = new BingoBox(new RequireNumber(0), new RewardClass(hp_UP, lv_UP, coin_UP, roll_UP));
        upgradeBox.gameObject = gameObject;
    }
    public void EnableUpgradeBox()
    {
        // Up_3의 이름에서 3만 추출
        int boxNumber = int.Parse(gameObject.name.Split('_')[1]) - 1;
        bingoController.SendMessage("EnableUpgradeBox", boxNumber);
    }
    public void EnableUpgradeBoxChange(int number)
    {
        GetComponent<Image>().color = Color.yellow;
        textIndicator.text = number.ToString();
    }
}
