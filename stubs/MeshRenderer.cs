// Stand-in for Unity's MeshRenderer (engine stand-in; see README).
namespace UnityEngine
{
    public class MeshRenderer : Renderer { }
}
