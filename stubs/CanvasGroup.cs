// Stand-in for Unity's CanvasGroup (engine stand-in; see README).
namespace UnityEngine
{
    /// <summary>
    /// Stores alpha and two flags; there is no ignoreParentGroups.
    /// </summary>
    public class CanvasGroup : Component
    {
        private float m_Alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;

        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }

        public override string ToString() =>
            $"CanvasGroup alpha={m_Alpha:0.##}" + (interactable ? "" : " not interactable") + (blocksRaycasts ? "" : " not blocking raycasts");
    }
}
