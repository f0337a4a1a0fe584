using UnityEngine;

/// <summary>
/// Base of the table's bet spots: the spot's limits and the checks that decide its new stake.
/// </summary>
public class BET_CONTROLLER : MonoBehaviour
{
    public int LowerLimit;
    public int UpperLimit;
    /// <summary>
    /// Position of the spot on its table; the Odd and Even buttons pick spots by its parity.
    /// </summary>
    public int SelfIndex;

    /// <summary>
    /// The stake after adding the chip. Past the upper limit, or still under the lower one, it is
    /// an error and the amount stays the box's current bet.
    /// </summary>
    public GetBetBoxData InsertBet(int boxBet, int chip)
    {
        return LimitedBet(boxBet, boxBet + chip);
    }

    /// <summary>
    /// The stake after taking the chip off. Nothing left (0 or below) gives 0 without an error, so
    /// the caller withdraws the whole stake; a rest under the lower limit is an error.
    /// </summary>
    public GetBetBoxData MinusBet(int boxBet, int chip)
    {
        if (boxBet - chip <= 0)
            return new GetBetBoxData();
        return LimitedBet(boxBet, boxBet - chip);
    }

    /// <summary>
    /// False when the chip would leave the box under its lower limit.
    /// </summary>
    public bool CheckChipLimit(int boxBet, int chip)
    {
        return boxBet + chip >= LowerLimit;
    }

    /// <summary>
    /// True when the balance still covers the stake.
    /// </summary>
    public bool CheckBalenceLimit(int amount)
    {
        return amount <= JACKPOT_GAMECONTROLLER.Balance;
    }

    GetBetBoxData LimitedBet(int boxBet, int amount)
    {
        GetBetBoxData data = new GetBetBoxData();
        data.Amount = amount;
        if (amount > UpperLimit)
        {
            data.Amount = boxBet;
            data.IsEroor = true;
            data.Error = "UPPER LIMIT IS-" + UpperLimit;
        }
        else if (amount < LowerLimit)
        {
            data.Amount = boxBet;
            data.IsEroor = true;
            data.Error = "LOWER LIMIT IS-" + LowerLimit;
        }
        return data;
    }
}
