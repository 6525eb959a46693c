/*
 * A pointer the camera polls each frame for its screen position and release.
 */
using UnityEngine;

namespace ZenviNo {
    public interface IInteractionSource {
        Vector2 Position { get; }
        bool IsReleased { get; }
    }
}
