// Stand-in for UnityEngine.Random (Unity 4 engine API): a System.Random seeded by `seed`.
namespace UnityEngine
{
    public static class Random
    {
        static int _seed = System.Environment.TickCount;
        static System.Random rng = new System.Random(_seed);

        public static int seed { get => _seed; set { _seed = value; rng = new System.Random(value); } }
        // max is excluded for ints, included for floats.
        public static int Range(int min, int max) => min >= max ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }
}
