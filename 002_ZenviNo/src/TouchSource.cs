/*
 * Tracks one finger by its id, searching the current touches again on every read. Once that finger
 * is no longer present, Position reads as zero and IsReleased as true, so the camera ends the
 * interaction.
 */
using UnityEngine;

namespace ZenviNo {
    internal struct TouchSource : IInteractionSource{
        private int touchId;

        public TouchSource(int touchId){
            this.touchId = touchId;
        }

        public Vector2 Position {
            get {
                if (TouchExistsWithId(touchId)){
                    return GetTouchByFingerID(touchId).position;
                } else {
                    return Vector2.zero;
                }
            }
        }
        public bool IsReleased {
            get {
                if (TouchExistsWithId(touchId)){
                    return GetTouchByFingerID(touchId).phase == TouchPhase.Ended;
                } else {
                    return true;
                }
            }
        }

        private Touch GetTouchByFingerID(int id) {
            for(int i = 0; i < Input.touchCount; i++) {
                if(Input.GetTouch(i).fingerId == id) {
                    return Input.GetTouch(i);
                }
            }
            // Reached only when no touch matches; the properties check TouchExistsWithId before
            // calling this.
            return default(Touch);
        }

        private bool TouchExistsWithId(int id) {
            for(int i = 0; i < Input.touchCount; i++) {
                if(Input.GetTouch(i).fingerId == id) {
                    return true;
                }
            }
            return false;
        }
    }
}
