// Engine stand-in: Unity's Random. Its seed is fixed here (12345), so runs are repeatable; Unity
// seeds it at startup.

namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Rng = new System.Random(12345);

        // Random float in [0, 1] (both ends inclusive, as in Unity).
        public static float value => (float)(s_Rng.Next(0, int.MaxValue) / (double)(int.MaxValue - 1));

        // Returns minInclusive when maxExclusive <= minInclusive.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive) return minInclusive;
            return s_Rng.Next(minInclusive, maxExclusive);
        }

        // Both ends inclusive.
        public static float Range(float minInclusive, float maxInclusive)
            => minInclusive + (maxInclusive - minInclusive) * value;
    }
}
