// Stand-in for Unity's EventSystem and its event data (engine stand-in; see README).
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }
        public int pixelDragThreshold = 10;

        private void OnEnable() { current = this; }
        /// <summary>
        /// Here current becomes null; Unity falls back to another enabled EventSystem.
        /// </summary>
        private void OnDisable() { if (current == this) current = null; }

        public override string ToString() => $"EventSystem dragThreshold={pixelDragThreshold}" + (current == this ? " current" : "");
    }

    public class BaseEventData
    {
        public EventSystem currentEventSystem { get; private set; }
        public BaseEventData(EventSystem eventSystem) { currentEventSystem = eventSystem; }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public int pointerId;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }
}
