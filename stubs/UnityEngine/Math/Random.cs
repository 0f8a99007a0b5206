// Stand-in for UnityEngine.Random: a random source shared by the game.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        // Max excluded; returns min when the range is empty.
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return rng.Next(min, max);
        }

        // Both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // In [0, 1], both ends included.
        public static float value
        {
            get { return rng.Next(0, (1 << 24) + 1) / (float)(1 << 24); }
        }
    }
}
