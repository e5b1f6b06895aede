/*
 * Checks KRandom: GenerateRandom(80, 20, 100) must give 80 distinct values in 20..99, every one of
 * the 80 in that range, and Shuffle must keep the values, the repeated 1 included.
 */
using Kimaya.Math;
using Xunit;

namespace Casino.Tests
{
    public class KRandomTests
    {
        [Fact]
        public void GenerateRandom_GivesDistinctValuesInRange()
        {
            List<int> values = KRandom.GenerateRandom(80, 20, 100);

            // The range 20..99 holds exactly 80 values, so this count means each appears once.
            Assert.Equal(80, values.Distinct().Count());
            Assert.All(values, v => Assert.InRange(v, 20, 99));
        }

        [Fact]
        public void Shuffle_KeepsTheValues()
        {
            int[] array = { 3, 1, 4, 1, 5, 9, 2, 6 };

            KRandom.Shuffle(array);

            Assert.Equal(new[] { 1, 1, 2, 3, 4, 5, 6, 9 }, array.OrderBy(v => v));
        }
    }
}
