/*
 * Turns a grid cell's inspector values into a BingoBox model and a label in Awake. Awake runs
 * before any Start, so the Bingo constructor in BingoController.Start finds the model already
 * built. Clicks go to BingoController, which calls EnableBingoBoxChange back to mark the cell as
 * filled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BingoBox_Property : MonoBehaviour
{
    public int requireNumber;
    public CONDITION condition;
    public bool hp_UP;
    public int coin_UP;
    public int lv_UP;
    public int roll_UP;
    public BingoBox bingoBox;
    private Text textIndicator;
    private GameObject bingoController;
    void Awake()
    {
        bingoController = GameObject.Find("BingoController");
        textIndicator = transform.Find("Text").GetComponent<Text>();
        bingoBox = new BingoBox(new RequireNumber(requireNumber, condition), new RewardClass(hp_UP, lv_UP, coin_UP, roll_UP));
        bingoBox.gameObject = gameObject;
        textIndicator.text = new RequireNumber(requireNumber, condition).BingoBoxTextConvert;
    }
    public void EnableBingoBox()
    {
        // Passes this GameObject so the controller can use its name prefix to choose the grid and
        // find the matching box.
        bingoController.SendMessage("EnableBingoBox", gameObject);
    }
    public void EnableBingoBoxChange()
    {
        GetComponent<Image>().color = Color.yellow;
        textIndicator.text = "X";
    }
}
