/*
 * Checks RouletteManager.roulette_index, which turns a spot's count and numbers into a bet code.
 * Outside spots get the codes 152 to 164 in a fixed order. Inside spots get distinct codes from 0
 * to 151 whatever the order of their numbers. Numbers that form no spot give -1.
 */
using Xunit;

namespace Casino.Tests
{
    public class RouletteManagerTests
    {
        // Outside spots as the history pages pass them: the numbers in an 18-slot array.
        static int Outside(params int[] numbers)
        {
            // The numbers go first and zeros fill the rest of the 18 slots; the count passed is
            // the real count, not 18.
            int[] slots = new int[18];
            numbers.CopyTo(slots, 0);
            return RouletteManager.roulette_index(numbers.Length, slots);
        }

        static int[] Range(int from, int count)
        {
            // Enumerable.Range takes a start and a count, so Range(13, 12) is 13 to 24, the second
            // dozen.
            return Enumerable.Range(from, count).ToArray();
        }

        [Fact]
        public void OutsideSpots_GetTheCodesTheHistoryNames()
        {
            // The eighteen red numbers; BLACK is every number from 1 to 36 not in this list.
            int[] red = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };
            Assert.Equal(152, Outside(Range(1, 12)));                                   // 1ST 12
            Assert.Equal(153, Outside(Range(13, 12)));                                  // 2ND 12
            Assert.Equal(154, Outside(Range(25, 12)));                                  // 3RD 12
            Assert.Equal(155, Outside(Range(1, 36).Where(n => n % 3 == 0).ToArray()));  // 3RD ROW
            Assert.Equal(156, Outside(Range(1, 36).Where(n => n % 3 == 2).ToArray()));  // 2ND ROW
            Assert.Equal(157, Outside(Range(1, 36).Where(n => n % 3 == 1).ToArray()));  // 1ST ROW
            Assert.Equal(158, Outside(1, 5, 9, 12, 14, 16, 19, 23, 27, 30, 32, 34));    // SNAKE
            Assert.Equal(159, Outside(Range(1, 18)));                                   // 1 TO 18
            Assert.Equal(160, Outside(Range(19, 18)));                                  // 19 TO 36
            Assert.Equal(161, Outside(red));                                            // RED
            Assert.Equal(162, Outside(Range(1, 36).Except(red).ToArray()));             // BLACK
            Assert.Equal(163, Outside(Range(1, 36).Where(n => n % 2 == 1).ToArray()));  // ODD
            Assert.Equal(164, Outside(Range(1, 36).Where(n => n % 2 == 0).ToArray()));  // EVEN
            // RouletteBets has 165 entries, one more than the highest outside code, 164.
            Assert.Equal(165, RouletteManager.RouletteBets.Length);
        }

        [Fact]
        public void InsideSpots_GetDistinctCodesBelowTheOutsideOnes_InAnyOrder()
        {
            int[][] spots =
            {
                new[] { 17 }, new[] { 37 }, new[] { 17, 20 }, new[] { 0, 37 }, new[] { 13, 14, 15 },
                new[] { 0, 2, 37 }, new[] { 25, 26, 28, 29 }, new[] { 0, 1, 2, 3 }, new[] { 0, 1, 2, 3, 37 },
                new[] { 31, 32, 33, 34, 35, 36 }
            };
            int[] codes = spots.Select(s => RouletteManager.roulette_index(s.Length, s)).ToArray();

            // A single number's code is the number itself: 17 for 17 and 37 for 37.
            Assert.Equal(17, codes[0]);
            Assert.Equal(37, codes[1]);
            Assert.All(codes, c => Assert.InRange(c, 0, 151));
            Assert.Equal(codes.Length, codes.Distinct().Count());
            // The same four numbers given in another order get the same code.
            Assert.Equal(codes[6], RouletteManager.roulette_index(4, new[] { 29, 25, 28, 26 }));
        }

        [Fact]
        public void NumbersThatAreNoSpot_GiveMinusOne()
        {
            // 1 and 5 share no side on the layout, so they form no split; an empty list gives -1
            // too.
            Assert.Equal(-1, RouletteManager.roulette_index(2, new[] { 1, 5 }));
            Assert.Equal(-1, RouletteManager.roulette_index(0, new int[0]));
        }
    }
}
