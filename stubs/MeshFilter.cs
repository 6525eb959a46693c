// Stand-in for Unity's MeshFilter (engine stand-in; see README).
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        public override string ToString() => sharedMesh != null ? $"MeshFilter mesh={sharedMesh.name}" : "MeshFilter no mesh";
    }
}
