using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Bet-spot codes of the roulette tables, shared with the server's bet status (KRDB sends a code
/// and the amount already staked on that spot). 37 stands for 00. Codes 0-151 are the inside
/// spots of both the European and the American table, 152-164 the outside spots:
/// 0-37 straight up (the code is the number), 38-94 splits in 1-36, 95-100 the zero splits
/// (0-1, 0-2, 0-3, 0-00, 2-00, 3-00), 101-112 streets, 113-116 the zero streets (0-1-2, 0-2-3,
/// 0-2-00, 2-3-00), 117-138 corners, 139 0-1-2-3, 140 the five line 0-00-1-2-3, 141-151 six lines,
/// 152-154 dozens, 155-157 3rd, 2nd and 1st row, 158 snake, 159 1 to 18, 160 19 to 36, 161 red,
/// 162 black, 163 odd, 164 even.
/// </summary>
public static class RouletteManager
{
    static readonly int[] red = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };
    static readonly List<int[]> spots = BuildSpots();

    /// <summary>
    /// Amount already staked on each spot this draw, indexed by the spot code.
    /// </summary>
    public static int[] RouletteBets = new int[spots.Count];

    static List<int[]> BuildSpots()
    {
        List<int[]> list = new List<int[]>();
        for (int n = 0; n <= 37; n++)
            list.Add(new int[] { n });
        for (int n = 1; n <= 36; n++)
        {
            if (n % 3 != 0)
                list.Add(new int[] { n, n + 1 });
            if (n <= 33)
                list.Add(new int[] { n, n + 3 });
        }
        list.Add(new int[] { 0, 1 });
        list.Add(new int[] { 0, 2 });
        list.Add(new int[] { 0, 3 });
        list.Add(new int[] { 0, 37 });
        list.Add(new int[] { 2, 37 });
        list.Add(new int[] { 3, 37 });
        for (int n = 1; n <= 34; n += 3)
            list.Add(new int[] { n, n + 1, n + 2 });
        list.Add(new int[] { 0, 1, 2 });
        list.Add(new int[] { 0, 2, 3 });
        list.Add(new int[] { 0, 2, 37 });
        list.Add(new int[] { 2, 3, 37 });
        for (int n = 1; n <= 32; n++)
        {
            if (n % 3 != 0)
                list.Add(new int[] { n, n + 1, n + 3, n + 4 });
        }
        list.Add(new int[] { 0, 1, 2, 3 });
        list.Add(new int[] { 0, 1, 2, 3, 37 });
        for (int n = 1; n <= 31; n += 3)
            list.Add(Enumerable.Range(n, 6).ToArray());
        for (int n = 1; n <= 25; n += 12)
            list.Add(Enumerable.Range(n, 12).ToArray());
        for (int r = 3; r >= 1; r--)
            list.Add(Enumerable.Range(1, 36).Where(x => x % 3 == r % 3).ToArray());
        list.Add(new int[] { 1, 5, 9, 12, 14, 16, 19, 23, 27, 30, 32, 34 });
        list.Add(Enumerable.Range(1, 18).ToArray());
        list.Add(Enumerable.Range(19, 18).ToArray());
        list.Add(red);
        list.Add(Enumerable.Range(1, 36).Except(red).ToArray());
        list.Add(Enumerable.Range(1, 36).Where(x => x % 2 == 1).ToArray());
        list.Add(Enumerable.Range(1, 36).Where(x => x % 2 == 0).ToArray());
        return list;
    }

    /// <summary>
    /// The code of the spot that covers the first tupple numbers (in any order), or -1 when no
    /// spot does. A tier group spot (tupple 1) gets the code of its first number.
    /// </summary>
    public static int roulette_index(int tupple, int[] numbers)
    {
        if (tupple < 1 || tupple > numbers.Length)
            return -1;
        int[] bet = numbers.Take(tupple).OrderBy(x => x).ToArray();
        return spots.FindIndex(spot => spot.SequenceEqual(bet));
    }
}
