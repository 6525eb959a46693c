// Stand-in for Unity's MeshFilter (engine stand-in; see README).
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        private Mesh instance;

        // Like Unity, the first use of mesh gives this filter its own copy (or a new empty mesh).
        public Mesh mesh
        {
            get
            {
                if (instance == null || instance != sharedMesh)
                {
                    instance = sharedMesh != null ? new Mesh { name = sharedMesh.name + " Instance", bounds = sharedMesh.bounds } : new Mesh();
                    sharedMesh = instance;
                }
                return instance;
            }
            set { instance = value; sharedMesh = value; }
        }

        public override string ToString() => sharedMesh != null ? $"MeshFilter mesh={sharedMesh.name}" : "MeshFilter no mesh";
    }
}
