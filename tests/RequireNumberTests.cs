/*
 * Checks how RequireNumber matches a die's text and how it labels a board cell. Exact numbers
 * compare whole strings, the limit conditions test one die against the bound, and zero shows as a
 * question mark.
 */
using Xunit;

public class RequireNumberTests
{
    [Fact]
    public void MatchComparesExactStringsAndSingleDiceAgainstLimits()
    {
        Assert.True(new RequireNumber(3).Match("3"));
        Assert.False(new RequireNumber(3).Match("4"));
        Assert.True(new RequireNumber(33).Match("33"));
        Assert.False(new RequireNumber(33).Match("3"));
        Assert.True(new RequireNumber(4, CONDITION.이상).Match("4"));
        Assert.False(new RequireNumber(4, CONDITION.이상).Match("3"));
        Assert.True(new RequireNumber(2, CONDITION.이하).Match("2"));
        Assert.False(new RequireNumber(2, CONDITION.이하).Match("3"));
        // Texts of two digits fail both limits here, even "55" against ≥1 and "99" against ≥0.
        Assert.False(new RequireNumber(1, CONDITION.이상).Match("55"));
        Assert.False(new RequireNumber(6, CONDITION.이하).Match("11"));
        Assert.False(new RequireNumber(0, CONDITION.이상).Match("99"));
    }

    [Fact]
    public void TextShowsQuestionMarkForZeroAndTheSign()
    {
        // A zero bound shows as "?" instead of "≥0".
        Assert.Equal("?", new RequireNumber(0, CONDITION.이상).BingoBoxTextConvert);
        Assert.Equal("≥4", new RequireNumber(4, CONDITION.이상).BingoBoxTextConvert);
        Assert.Equal("≤2", new RequireNumber(2, CONDITION.이하).BingoBoxTextConvert);
        Assert.Equal("33", new RequireNumber(33).BingoBoxTextConvert);
    }
}
