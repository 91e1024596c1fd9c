/*
 * Sends the box's index (the number after '_' in its name, less one) to BingoController's
 * EnableSacrificeBox by message when tapped, and turns yellow with an X when
 * EnableSacrificeBoxChange is called.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sacrifice box "Sacrifice_n"; it takes one die, once.
/// </summary>
public class SacrificeProperty : MonoBehaviour
{
    public bool useable = true;
    private GameObject bingoController;
    void Awake()
    {
        bingoController = GameObject.Find("BingoController");
    }
    public void EnableSacrificeBox()
    {
        int boxNumber = int.Parse(gameObject.name.Split('_')[1]) - 1;
        bingoController.SendMessage("EnableSacrificeBox", boxNumber);
    }
    public void EnableSacrificeBoxChange()
    {
        GetComponent<Image>().color = Color.yellow;
        transform.Find("Text").GetComponent<Text>().text = "X";
    }
}
