using UnityEngine;

/// <summary>
/// Model of a grid cell or a track box, built by its _Property component in Awake.
/// </summary>
public class BingoBox
{
    public RequireNumber requireNumber;
    public RewardClass rewardClass;
    public bool enabled;
    public GameObject gameObject;

    public BingoBox(RequireNumber requireNumber, RewardClass rewardClass)
    {
        this.requireNumber = requireNumber;
        this.rewardClass = rewardClass;
    }

    /// <summary>
    /// The part of the object's name after '_': "Quest_B2" gives "B2", whose row is B and column 2.
    /// </summary>
    public string ID
    {
        get { return gameObject.name.Split('_')[1]; }
    }
}
