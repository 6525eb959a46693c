// Stand-in for Unity's Gizmos (engine stand-in; there is no renderer, see README).
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        // No renderer: the call is taken and nothing is drawn.
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
