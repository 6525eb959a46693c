/*
 * Left mouse button as an interaction source: reads the cursor live and counts as released only in
 * the frame the button comes up.
 */
using UnityEngine;

namespace ZenviNo {
    internal struct MouseSource : IInteractionSource{
        public string ScrollAxisName;

        public Vector2 Position {
            get {
                return Input.mousePosition;
            }
        }

        public bool IsReleased {
            get {
                return Input.GetMouseButtonUp(0);
            }
        }
    }
}
