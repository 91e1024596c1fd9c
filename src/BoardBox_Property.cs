/*
 * Gives an explore-board cell its BingoBox model and label in Awake. Clicks are forwarded to
 * BingoController as a zero-based index parsed from the object name.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoardBox_Property : MonoBehaviour
{
    public int requireNumber;
    public CONDITION condition;
    public bool hp_UP;
    public int coin_UP;
    public int lv_UP;
    public int roll_UP;
    public BingoBox boardBox;
    private Text textIndicator;
    private GameObject bingoController;
    void Awake()
    {
        bingoController = GameObject.Find("BingoController");
        textIndicator = transform.Find("Text").GetComponent<Text>();
        boardBox = new BingoBox(new RequireNumber(requireNumber, condition), new RewardClass(hp_UP, lv_UP, coin_UP, roll_UP));
        boardBox.gameObject = gameObject;
        textIndicator.text = new RequireNumber(requireNumber, condition).BingoBoxTextConvert;
    }
    public void EnableBoardBox()
    {
        // Ex_5의 이름에서 5만 추출
        int boxNumber = int.Parse(gameObject.name.Split('_')[1]) - 1;
        // "Ex_5" becomes index 4; a name without an integer after the underscore makes int.Parse
        // throw.
        bingoController.SendMessage("EnableBoardBox", boxNumber);
    }
    /// <summary>
    /// Called back by the controller once the cell is filled, marking it yellow with an X.
    /// </summary>
    public void EnableBoardBoxChange()
    {
        GetComponent<Image>().color = Color.yellow;
        textIndicator.text = "X";
    }
}
