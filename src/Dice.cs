/// <summary>
/// Holds one rolled face value and the dice slot it occupies.
/// </summary>
public class Dice
{
    public int diceIndex;
    public int number;

    public Dice(int diceIndex, int num)
    {
        this.diceIndex = diceIndex;
        number = num;
    }
}
