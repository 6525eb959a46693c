// Stand-in for Unity's Renderer (engine stand-in; nothing is drawn, see README).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material sharedMaterial;
        private Material instance;

        // Like Unity, the first use of material gives this renderer its own copy of the shared one.
        public Material material
        {
            get
            {
                if (instance == null || instance != sharedMaterial)
                {
                    instance = sharedMaterial != null ? new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" }
                                                      : new Material(Shader.Find("Standard")) { name = "Default-Material" };
                    sharedMaterial = instance;
                }
                return instance;
            }
            set { instance = value; sharedMaterial = value; }
        }

        public override string ToString() =>
            $"{GetType().Name} {(sharedMaterial != null ? sharedMaterial.Describe() : "no material")}{(enabled ? "" : " disabled")}";
    }
}
