using System.Collections.Generic;

namespace Kimaya.Math
{
    /// <summary>
    /// Random picks for the lucky-pick buttons and the result shuffles.
    /// </summary>
    public static class KRandom
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// count distinct values from min up to but not including maxExclusive, in random order.
        /// </summary>
        public static List<int> GenerateRandom(int count, int min, int maxExclusive)
        {
            int[] values = new int[maxExclusive - min];
            for (int i = 0; i < values.Length; i++)
                values[i] = min + i;
            Shuffle(values);
            return new List<int>(values).GetRange(0, count);
        }

        /// <summary>
        /// Shuffles the array in place.
        /// </summary>
        public static void Shuffle(int[] array)
        {
            for (int i = array.Length - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                int temp = array[i];
                array[i] = array[j];
                array[j] = temp;
            }
        }
    }
}
