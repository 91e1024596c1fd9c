using System.Collections.Generic;

/// <summary>
/// Reward of a bingo line or a track box. HP_UP refills HP to 100; the others are added.
/// </summary>
public class RewardClass
{
    public bool HP_UP;
    public int LV_UP;
    public int COIN_UP;
    public int ROLLCOUNT_UP;

    public RewardClass(bool hp_UP, int lv_UP, int coin_UP, int roll_UP)
    {
        HP_UP = hp_UP;
        LV_UP = lv_UP;
        COIN_UP = coin_UP;
        ROLLCOUNT_UP = roll_UP;
    }

    // 보상 내용을 글로, 예: "코인 +2, 체력 회복"
    public string RewardText
    {
        get
        {
            List<string> temp = new List<string>();
            if (COIN_UP != 0)
            {
                temp.Add("코인 +" + COIN_UP);
            }
            if (HP_UP)
            {
                temp.Add("체력 회복");
            }
            if (LV_UP != 0)
            {
                temp.Add("레벨 +" + LV_UP);
            }
            if (ROLLCOUNT_UP != 0)
            {
                temp.Add("굴림 +" + ROLLCOUNT_UP);
            }
            return string.Join(", ", temp);
        }
    }
}
