// Stand-in for Unity's UnityEngine.Random (engine API), headless.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value
        {
            get { return (float)(rng.Next(0, 0x1000001) / (double)0x1000000); }
        }

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        /// <summary>An int in [min, max), max excluded; min when they are equal; (max, min] when reversed.</summary>
        public static int Range(int min, int max)
        {
            if (max == min)
            {
                return min;
            }
            if (max < min)
            {
                return rng.Next(max + 1, min + 1);
            }
            return rng.Next(min, max);
        }
    }
}
