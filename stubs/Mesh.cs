// Stand-in for Unity's Mesh (engine stand-in; keeps bounds only, see README).
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Bounds bounds;

        public override string ToString() => $"Mesh {name} size=({bounds.size.x:0.0}, {bounds.size.y:0.0}, {bounds.size.z:0.0})";
    }
}
