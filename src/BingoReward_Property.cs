/*
 * Builds a BingoReward from inspector values in Awake and links it to this GameObject, so Bingo
 * can start its Animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class BingoReward_Property : MonoBehaviour
{
    public bool hp_UP;
    public int coin_UP;
    public int lv_UP;
    public int roll_UP;
    public BingoReward bingoReward;
    void Awake()
    {
        bingoReward = new BingoReward(new RewardClass(hp_UP, lv_UP, coin_UP, roll_UP));
        bingoReward.gameObject = gameObject;
    }
}
