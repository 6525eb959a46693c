// Stand-in for Unity's Texture (engine stand-in; see README).
namespace UnityEngine
{
    public class Texture : Object
    {
        protected int m_Width, m_Height;
        public virtual int width => m_Width;
        public virtual int height => m_Height;
    }
}
