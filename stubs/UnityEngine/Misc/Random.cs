// Stands in for the engine's Random: seeded pseudo-random numbers; setting seed restarts the sequence.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static int s_Seed = Environment.TickCount;
        static System.Random s_Generator = new System.Random(s_Seed);

        public static int seed
        {
            get { return s_Seed; }
            set
            {
                s_Seed = value;
                s_Generator = new System.Random(value);
            }
        }

        // Whole numbers from min up to, not including, max.
        public static int Range(int min, int max)
        {
            if (min < max)
                return s_Generator.Next(min, max);
            if (min > max)
                return s_Generator.Next(max + 1, min + 1);
            return min;
        }

        // A number from min to max, both included.
        public static float Range(float min, float max)
        {
            float t = s_Generator.Next(0, 16777217) / 16777216f;
            return min + (max - min) * t;
        }
    }
}
