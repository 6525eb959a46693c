// Stand-in for Unity's Material (engine stand-in; see README).
namespace UnityEngine
{
    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Vector2 mainTextureScale = new Vector2(1f, 1f);
        public Vector2 mainTextureOffset = new Vector2(0f, 0f);
        public Color color = new Color(1f, 1f, 1f, 1f);

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }

        public Material(Material source)
        {
            name = source.name; shader = source.shader; mainTexture = source.mainTexture;
            mainTextureScale = source.mainTextureScale; mainTextureOffset = source.mainTextureOffset; color = source.color;
        }

        internal string Describe() =>
            $"texture={(mainTexture != null ? mainTexture.name : "none")} scale=({mainTextureScale.x:0.0}, {mainTextureScale.y:0.0}) offset=({mainTextureOffset.x:0.0}, {mainTextureOffset.y:0.0})";

        public override string ToString() => $"Material {name} {Describe()}";
    }
}
