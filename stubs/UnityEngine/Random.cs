// Engine stand-in: UnityEngine.Random (System.Random inside, seeded by InitState).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new System.Random();

        public static void InitState(int seed)
        {
            _random = new System.Random(seed);
        }

        /// <summary>Between 0 and 1, both included.</summary>
        public static float value
        {
            get { return (float)(_random.Next(0x1000001) / (double)0x1000000); }
        }

        /// <summary>Between min and max, both included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        /// <summary>From min included to max excluded; min when they are equal.</summary>
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? min + _random.Next(max - min) : max + 1 + _random.Next(min - max);
        }
    }
}
