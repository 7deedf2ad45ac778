// Stand-in for Unity's Random: seeded System.Random; int Range excludes the top, float Range includes it.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }

        // In 0..1, both ends included.
        public static float value => (float)(rng.Next(0x1000001) / (double)0x1000000);

        public static float Range(float min, float max) => min + (max - min) * value;
        public static int Range(int min, int max)
        {
            if (min < max) return rng.Next(min, max);
            if (min == max) return min;
            return max + 1 + rng.Next(min - max); // max < min: in (max, min]
        }
    }
}
