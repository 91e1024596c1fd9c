using UnityEngine;

/// <summary>
/// Die "Dice_n" in hand; a tap selects or deselects it.
/// </summary>
public class Dice_Property : MonoBehaviour
{
    public void SelectDice()
    {
        // Dice_2의 이름에서 2만 추출
        int diceIndex = int.Parse(gameObject.name.Split('_')[1]) - 1;
        GameObject.Find("BingoController").SendMessage("SelectDice", diceIndex);
    }
}
