// Stand-in for Unity's UnityEngine.Random (no Unity here), written for this project: one shared seeded generator.
namespace UnityEngine
{
    public static partial class Random
    {
        static System.Random generator = new System.Random();
        static readonly object gate = new object();


        public static float value
        {
            get
            {
                // The lock lets any thread draw numbers, whereas Unity's Random rejects calls made
                // off the main thread.
                lock (gate)
                    return generator.Next(0, 16777217) / 16777216f;
            }
        }

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
                return minInclusive;
            lock (gate)
                return minInclusive < maxExclusive
                    ? generator.Next(minInclusive, maxExclusive)
                    : maxExclusive + 1 + generator.Next(0, minInclusive - maxExclusive);
        }
    }
}
