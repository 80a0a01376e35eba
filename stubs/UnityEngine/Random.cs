// Stand-in for Unity's Random: Range over a System.Random seeded from Player.Seed (0 = any seed).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng;

        private static System.Random Rng
        {
            get
            {
                if (rng == null)
                {
                    rng = Player.Seed != 0 ? new System.Random(Player.Seed) : new System.Random();
                }
                return rng;
            }
        }

        // Max exclusive; returns min when the range is empty.
        public static int Range(int min, int max)
        {
            return max > min ? Rng.Next(min, max) : min;
        }

        // Both ends inclusive.
        public static float Range(float min, float max)
        {
            float t = (float)(Rng.Next(0, 16777217) / 16777216.0);
            return min + (max - min) * t;
        }
    }
}
