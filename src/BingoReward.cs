using UnityEngine;

/// <summary>
/// Model of one bingo line's reward; enabled once the line has granted it.
/// </summary>
public class BingoReward
{
    public RewardClass rewardClass;
    public bool enabled;
    public GameObject gameObject;

    public BingoReward(RewardClass rewardClass)
    {
        this.rewardClass = rewardClass;
    }
}
