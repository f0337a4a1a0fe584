using System.Linq;

/// <summary>
/// Names the roulette outside bets by code, 152 to 164.
/// </summary>
public class RouletteManager
{
    static readonly int[] Red = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };

    // In code order from 152: the three dozens, the rows from the one holding 1 (the 3rd row from
    // the top) up, snake, 1-18, 19-36, red, black, odd, even.
    static readonly int[][] Groups =
    {
        Enumerable.Range(1, 12).ToArray(),
        Enumerable.Range(13, 12).ToArray(),
        Enumerable.Range(25, 12).ToArray(),
        Enumerable.Range(0, 12).Select(i => 1 + 3 * i).ToArray(),
        Enumerable.Range(0, 12).Select(i => 2 + 3 * i).ToArray(),
        Enumerable.Range(0, 12).Select(i => 3 + 3 * i).ToArray(),
        new int[] { 1, 5, 9, 12, 14, 16, 19, 23, 27, 30, 32, 34 },
        Enumerable.Range(1, 18).ToArray(),
        Enumerable.Range(19, 18).ToArray(),
        Red,
        Enumerable.Range(1, 36).Except(Red).ToArray(),
        Enumerable.Range(1, 36).Where(n => n % 2 == 1).ToArray(),
        Enumerable.Range(1, 36).Where(n => n % 2 == 0).ToArray(),
    };

    /// <summary>
    /// The code of the outside bet made of the first tupleCount numbers, in any order; -1 when
    /// they form none.
    /// </summary>
    public static int roulette_index(int tupleCount, int[] numbers)
    {
        int[] bet = numbers.Take(tupleCount).OrderBy(n => n).ToArray();
        for (int i = 0; i < Groups.Length; i++)
        {
            if (Groups[i].OrderBy(n => n).SequenceEqual(bet))
                return 152 + i;
        }
        return -1;
    }
}
