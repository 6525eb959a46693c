// Stand-in for Unity UI's Slider, Image and Text (engine stand-in; nothing is drawn, see README).
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        private float m_Min = 0f, m_Max = 1f, m_Value;

        public float minValue { get => m_Min; set { m_Min = value; this.value = m_Value; } }
        public float maxValue { get => m_Max; set { m_Max = value; this.value = m_Value; } }
        /// <summary>
        /// Setting value only clamps and stores it. Unity's Slider also invokes onValueChanged,
        /// which this class does not have.
        /// </summary>
        public float value { get => m_Value; set => m_Value = Mathf.Clamp(value, m_Min, m_Max); }

        public override string ToString() => $"Slider value={m_Value:0.##} ({m_Min:0.##}..{m_Max:0.##})";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);

        public override string ToString() => $"Image sprite={(sprite != null ? sprite.name : "none")}";
    }

    public class Text : MonoBehaviour
    {
        public string text = "";

        public override string ToString() => $"Text '{text}'";
    }
}
