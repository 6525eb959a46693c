// Stand-in for Unity's TextureFormat (engine stand-in; see README).
namespace UnityEngine
{
    public enum TextureFormat { ARGB32, RGBA32, RGB24 }
}
