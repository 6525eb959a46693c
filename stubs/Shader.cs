// Stand-in for Unity's Shader (engine stand-in; nothing is rendered, see README).
namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };

        // No renderer here, so there is nothing to warm up.
        public static void WarmupAllShaders() { }

        public override string ToString() => $"Shader {name}";
    }
}
