// Stand-in for UnityEngine's Random: a seeded pseudo-random source shared by the whole game.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _source = new System.Random(0);

        public static void InitState(int seed)
        {
            _source = new System.Random(seed);
        }

        public static float value { get { return (float)_source.NextDouble(); } }

        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)_source.NextDouble();
        }

        // max is never returned.
        public static int Range(int min, int max)
        {
            return max <= min ? min : _source.Next(min, max);
        }
    }
}
