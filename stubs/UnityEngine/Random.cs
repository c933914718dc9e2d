// Plain stand-in for the Unity engine's Random, written for this project (seeded; Engine.Reset seeds it with 0).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random(0);

        public static void InitState(int seed) { generator = new System.Random(seed); }

        /// <summary>An int in [minInclusive, maxExclusive); minInclusive when the range is empty.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive > minInclusive) return generator.Next(minInclusive, maxExclusive);
            if (maxExclusive == minInclusive) return minInclusive;
            return generator.Next(maxExclusive + 1, minInclusive + 1);
        }

        /// <summary>A float in [minInclusive, maxInclusive].</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            double t = generator.Next() / (double)(int.MaxValue - 1);
            return (float)(minInclusive + (maxInclusive - minInclusive) * t);
        }
    }
}
