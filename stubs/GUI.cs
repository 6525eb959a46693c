// Stand-in for Unity's immediate-mode GUI (engine stand-in; there is no renderer, see README).
namespace UnityEngine
{
    public static class GUI
    {
        public static Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public static int depth { get; set; }

        // No renderer: the call is taken and nothing is drawn.
        public static void DrawTexture(Rect position, Texture image) { }
    }
}
