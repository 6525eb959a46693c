// Part of the Unity engine stand-in: an RGBA colour with float channels.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Color, there are no arithmetic operators and no Lerp, and only white and blue
    /// are given as presets.
    /// </summary>
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) : this(r, g, b, 1) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new(1, 1, 1);
        public static Color blue => new(0, 0, 1);

        public static bool operator ==(Color p, Color q)
        {
            float dr = p.r - q.r, dg = p.g - q.g, db = p.b - q.b, da = p.a - q.a;
            return dr * dr + dg * dg + db * db + da * da < 1e-10f;
        }
        public static bool operator !=(Color p, Color q) => !(p == q);

        public override bool Equals(object o) => o is Color c && r == c.r && g == c.g && b == c.b && a == c.a;
        public override int GetHashCode() => System.HashCode.Combine(r, g, b, a);
        public override string ToString() => System.FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
    }
}
