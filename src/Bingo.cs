/*
 * Builds a square bingo grid from scene objects named tag_A1 onward, plus reward objects for each
 * lettered line, each numbered line and one diagonal, and reports newly completed lines.
 * CalculateBingo only checks a line whose reward isn't yet enabled; once the line is complete it
 * marks the reward enabled and starts its Animator, so each line pays out once.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bingo
{
    public int count;
    public string tag = "missing";
    public List<BingoBox> bingoBoxList = new List<BingoBox>();
    public List<BingoReward> bingoRewardList = new List<BingoReward>();

    public Bingo(string tag, int count)
    {
        this.count = count;
        bingoBoxList.Clear();
        bingoRewardList.Clear();
        for (int i = 0; i < count; i++)
        {
            for (int j = 0; j < count; j++)
            {
                // Boxes are added letter-major: for count 3 the order is A1, A2, A3, B1 … C3, so
                // the list index is letterIndex * count + (digit - 1).
                bingoBoxList.Add(GameObject.Find(tag + "_" + (char)('A' + i) + (1 + j)).GetComponent<BingoBox_Property>().bingoBox);
            }
        }
        // Reward layout: indices 0 to count-1 are the lettered lines, count to 2*count-1 are the
        // numbered lines, and 2*count is the diagonal. CalculateBingo relies on this order.
        for (int i = 0; i < count; i++)
        {
            bingoRewardList.Add(GameObject.Find(tag + "_R" + (char)('A' + i)).GetComponent<BingoReward_Property>().bingoReward);
        }
        for (int i = 0; i < count; i++)
        {
            bingoRewardList.Add(GameObject.Find(tag + "_R" + (1 + i)).GetComponent<BingoReward_Property>().bingoReward);
        }
        bingoRewardList.Add(GameObject.Find(tag + "_RX").GetComponent<BingoReward_Property>().bingoReward);

        this.tag = tag;
    }
    public List<RewardClass> CalculateBingo()
    {
        List<RewardClass> rewardsList = new List<RewardClass>();
        for (int i = 0; i < count; i++)
        {
            if (!bingoRewardList[i].enabled)
            {
                if (CalculateBingoRow(((char)('A' + i)).ToString()))
                {
                    rewardsList.Add(bingoRewardList[i].rewardClass);
                    EnableReward(i);
                }
            }
            if (!bingoRewardList[i + count].enabled)
            {
                if (CalculateBingoRow((1 + i).ToString()))
                {
                    rewardsList.Add(bingoRewardList[count + i].rewardClass);
                    EnableReward(count + i);
                }
            }
        }

        // With count 3 the diagonal reward sits at index 6, after the three lettered and three
        // numbered rewards.
        if (!bingoRewardList[count * 2].enabled)
        {
            if (CalculateBingoX())
            {
                rewardsList.Add(bingoRewardList[count * 2].rewardClass);
                EnableReward(count * 2);
            }
        }
        return rewardsList;
    }
    private void EnableReward(int index)
    {
        BingoReward bingoReward = bingoRewardList[index];
        bingoReward.gameObject.GetComponent<Animator>().SetBool("Enable", true);
        bingoReward.enabled = true;

    }
    /// <summary>
    /// Counts enabled boxes whose ID contains the given letter or digit; the line is complete when
    /// that count equals the grid side length.
    /// </summary>
    private bool CalculateBingoRow(string id)
    {
        int count = 0;
        for (int i = 0; i < bingoBoxList.Count; i++)
        {
            if (bingoBoxList[i].ID.Contains(id) && bingoBoxList[i].enabled == true)
            {
                count++;
            }
        }
        // For 9 boxes, Mathf.Sqrt returns exactly 3, so the comparison with the integer count
        // holds.
        return count == Mathf.Sqrt(bingoBoxList.Count);
    }
    private bool CalculateBingoX()
    {
        int count = 0;
        // A stride of length + 1 walks the main diagonal; for length 3 it visits indices 0, 4 and
        // 8 (A1, B2, C3).
        int length = (int)Mathf.Sqrt(bingoBoxList.Count);
        for (int i = 0; i < length; i++)
        {
            if (bingoBoxList[i * (1 + length)].enabled)
            {
                count++;
            }
        }
        return count == length;
    }

}
