// Stand-in for Unity's Time: game time advances by a fixed step each frame (engine stand-in; see README).
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get { return time; } }
        /// <summary>When set, each frame is 1/captureFramerate seconds; else 1/60 s.</summary>
        public static int captureFramerate { get; set; }
    }
}
