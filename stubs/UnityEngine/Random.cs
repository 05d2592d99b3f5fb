// Stand-in for UnityEngine.Random (no Unity here): the members the game calls.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        // A number in 0..1, both ends included.
        public static float value
        {
            get { return generator.Next(0, (1 << 24) + 1) / (float)(1 << 24); }
        }

        // A whole number from min up to but not including max; min itself when the two are equal.
        // With max below min the range runs the other way: above max, up to and including min.
        public static int Range(int min, int max)
        {
            if (min < max)
            {
                return generator.Next(min, max);
            }
            if (min > max)
            {
                return generator.Next(max + 1, min + 1);
            }
            return min;
        }
    }
}
