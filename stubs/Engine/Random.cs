// Plain stand-in for the game engine: the random number source.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random source = new System.Random();

        // Fixes the sequence of rolls (for tests).
        public static void InitState(int seed)
        {
            source = new System.Random(seed);
        }

        // A number in 0..1, both ends included.
        public static float value
        {
            get { return (float)(source.Next(0, 16777217) / 16777216.0); }
        }

        // min included, max excluded; max is returned as min when max <= min.
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return source.Next(min, max);
        }

        // min and max both included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
