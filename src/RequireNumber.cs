/*
 * Describes a cell's dice requirement, either an exact value, at least a number, or at most a
 * number. It tests a selected-dice string against that requirement and renders the cell label.
 */
using UnityEngine;

public enum CONDITION
{
    일치, 이상, 이하, // 0.1.2
}

public class RequireNumber
{
    public int number;
    public CONDITION condition;

    /// <summary>
    /// Leaves condition at its default, 일치, which means an exact match.
    /// </summary>
    public RequireNumber(int number)
    {
        this.number = number;
    }

    public RequireNumber(int number, CONDITION condition)
    {
        this.number = number;
        this.condition = condition;
    }
    public bool Match(string num)
    {
        int realNumber;
        bool match = false;

        // An exact match compares strings, so 44 is matched only by two selected 4s, giving "44".
        if (condition == CONDITION.일치)
        {
            match = num == number.ToString();
        }
        else
        {
            // The ≥ and ≤ conditions accept a single die only; two or more dice, or the "99"
            // returned for no selection, always fail.
            if (num.Length > 1)
            {
                match = false;
                Debug.Log("ERROR");
            }
            else
            {
                // For example, one die "5" against ≥4 matches, while "3" does not.
                realNumber = int.Parse(num);
                if (condition == CONDITION.이상)
                {
                    match = realNumber >= number;
                }
                else if (condition == CONDITION.이하)
                {
                    match = realNumber <= number;
                }
            }
        }
        
        return match;
    }
    

    public string BingoBoxTextConvert
    {
        get
        {
            // A zero requirement shows "?" instead of a number.
            if (number == 0)
            {
                return "?";
            }

            return BingoBoxSignConvert(condition) + number;
        }
    }

    public string BingoBoxSignConvert(CONDITION conditon)
    {
        string temp = string.Empty;

        // The switch reads the instance field condition, not the parameter, so the sign always
        // comes from this object's own condition.
        switch (condition)
        {
            case CONDITION.일치:
                temp = string.Empty;
                break;
            case CONDITION.이상:
                temp = "≥";
                break;
            case CONDITION.이하:
                temp = "≤";
                break;

        }
        return temp;
    }
}
