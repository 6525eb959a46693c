// Part of the Unity engine stand-in: the global random number generator.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new();


        // Max is exclusive.
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

        // Both ends inclusive.
        public static float Range(float min, float max) => min + (max - min) * value;

        // 0..1 inclusive: 2^24 + 1 evenly spaced floats.
        public static float value => (float)(rng.Next(0, (1 << 24) + 1) / (double)(1 << 24));

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1), a = Range(0, 2 * Mathf.PI), r = Mathf.Sqrt(1 - z * z);
                return new Vector3(r * Mathf.Cos(a), r * Mathf.Sin(a), z).normalized;
            }
        }

        public static Vector3 insideUnitSphere => onUnitSphere * System.MathF.Cbrt(value);

        // Uniform unit quaternion (Shoemake's method).
        public static Quaternion rotation
        {
            get
            {
                float u = value, a = Range(0, 2 * Mathf.PI), b = Range(0, 2 * Mathf.PI);
                float s = Mathf.Sqrt(1 - u), t = Mathf.Sqrt(u);
                return new(s * Mathf.Sin(a), s * Mathf.Cos(a), t * Mathf.Sin(b), t * Mathf.Cos(b));
            }
        }
    }
}
