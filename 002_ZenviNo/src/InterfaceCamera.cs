/*
 * Turns touches, left mouse presses and the scroll wheel into calls on the Control objects this
 * camera's rays hit. Enabled cameras share a static list sorted by descending Camera depth. With
 * bleeding prevention on, only the first camera in that list, the default, starts interactions,
 * and a press that hits nothing is passed on through Next. Each frame, active interactions are
 * advanced: a pointer that has moved minDragDistance starts a drag, a declined drag moves to the
 * container control, later motion is reported as drags, and a release ends the interaction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZenviNo {
    [RequireComponent(typeof(Camera))]
    public sealed class InterfaceCamera : MonoBehaviour, IComparable<InterfaceCamera> {
        [SerializeField]
        private bool useScrolling = true;
        [SerializeField]
        private string scrollAxisName = "Mouse ScrollWheel";
        [SerializeField]
        public float minDragDistance = 0.05f;
        [SerializeField]
        private bool preventBleeding = true;

        private static InterfaceCamera defaultCamera;

        private static List<InterfaceCamera> allInterfaceCameras = new List<InterfaceCamera>();

        private InteractionList interactions;

        /// <summary>
        /// Sorts higher depth first: with depths 1 and 0, the depth-1 camera lands at index 0 and
        /// becomes the default.
        /// </summary>
        int IComparable<InterfaceCamera>.CompareTo(InterfaceCamera other) {
            if (myCamera.depth > other.myCamera.depth) {
                return -1;
            }
            if (myCamera.depth < other.myCamera.depth) {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Re-sorted on every enable and disable; when the list is empty, defaultCamera keeps its
        /// previous value.
        /// </summary>
        private static void RefreshDefaultCamera() {
            allInterfaceCameras.Sort();
            if (allInterfaceCameras.Count > 0) {
                defaultCamera = allInterfaceCameras[0];
            }
        }

        private Camera myCamera;

        void Awake() {
            interactions = new InteractionList();
            myCamera = GetComponent<Camera>();
        }

        /// <summary>
        /// Restores the same values as the field initializers when the component is reset in the
        /// editor.
        /// </summary>
        void Reset() {
            useScrolling = true;
            scrollAxisName = "Mouse ScrollWheel";
            minDragDistance = 0.05f;
            preventBleeding = true;
        }

        void OnEnable() {
            allInterfaceCameras.Add(this);
            RefreshDefaultCamera();
        }

        void OnDisable() {
            allInterfaceCameras.Remove(this);
            RefreshDefaultCamera();
        }

        private bool performCleanUp;

        void Update() {
            // With bleeding prevention on, only the default camera starts interactions, so one
            // press is handled once; other cameras receive it through Next.
            if (!preventBleeding || defaultCamera == this) {
                for (int i = 0; i < Input.touchCount; i++) {
                    Touch touch = Input.GetTouch(i);
                    // Only touches that begin this frame are added; the source keeps the finger id
                    // and looks the touch up again on each read.
                    if (touch.phase == TouchPhase.Began) {
                        Touch value = Input.GetTouch(i);
                        CreateInteraction(new TouchSource(value.fingerId));
                        continue;
                    }
                }

                // Mouse input is skipped on the Android and iOS players.
                if (IsMousePlatform()) {
                    if (Input.GetMouseButtonDown(0)) {
                        var mouseCtrl = new MouseSource() { ScrollAxisName = scrollAxisName };
                        CreateInteraction(mouseCtrl);
                    }
                }
            }
            for (int i = 0; i < interactions.Count; i++) {
                // Reprojects the pointer at the distance recorded when the control was hit, so
                // motion is measured in world units at the control.
                Vector3 estimatedPosition = myCamera.ScreenToWorldPoint(new Vector3(interactions[i].interactionSource.Position.x, interactions[i].interactionSource.Position.y, interactions[i].depth));
                if (!interactions[i].interactionSource.IsReleased) {
                    if (!interactions[i].hasBegunDragging) {
                        float distance = Vector3.Distance(interactions[i].startPosition, estimatedPosition);
                        // With the default 0.05, a move of 0.03 units keeps the interaction a
                        // press while 0.06 begins a drag; the check runs once, because
                        // hasBegunDragging is then set.
                        if (distance >= minDragDistance) {
                            interactions[i].hasBegunDragging = true;
                            bool accept = interactions[i].control.OnDragBegan(estimatedPosition - interactions[i].position);
                            // A control that declines the drag, such as a button inside a
                            // scrolling container, is cancelled, and the interaction moves to its
                            // container. The container gets no OnGrabbed or OnDragBegan but
                            // receives the OnDragged calls that follow; with no container, the
                            // control keeps the interaction.
                            if (!accept) {
                                if (interactions[i].control.FindContainer() != null) {
                                    interactions[i].control.OnCancelled();
                                    interactions[i].control = interactions[i].control.FindContainer();
                                }
                            }
                        }
                    } else {
                        // Deltas are taken from the last frame's position, so a pointer that has
                        // not moved produces no call.
                        if (Vector3.Distance(estimatedPosition, interactions[i].position) > 0.0f) {
                            interactions[i].control.OnDragged(estimatedPosition - interactions[i].position);
                        }
                    }
                    // Updated even before a drag begins, so the first drag delta and the release
                    // delta cover only the latest frame's motion.
                    interactions[i].position = estimatedPosition;
                } else {
                    if (interactions[i].hasBegunDragging) {
                        interactions[i].control.OnReleased(estimatedPosition - interactions[i].position);
                    } else {
                        // A press that never became a drag is released with a zero delta.
                        interactions[i].control.OnReleased(Vector3.zero);
                    }
                    // Nulling the entry instead of removing it keeps the loop's indices valid; the
                    // entries are compacted after the loop.
                    interactions[i] = null;
                    performCleanUp = true;
                }
            }
            if (performCleanUp) {
                interactions.ClearNullElements();
                performCleanUp = false;
            }

            if (useScrolling) {
                if (!preventBleeding || defaultCamera == this) {
                    // The axis value is negated before it reaches OnScrolled.
                    float delta = -Input.GetAxis(scrollAxisName);
                    if (!Mathf.Approximately(0.0f, delta)) {
                        Control target = GetControlUnderScreenPoint(Input.mousePosition).control;
                        if (target != null) {
                            // The container's return value is ignored, so a scroll climbs at most
                            // one level.
                            if (!target.OnScrolled(delta)) {
                                // Check the Parent
                                if (target.FindContainer() != null) {
                                    target.FindContainer().OnScrolled(delta);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true if a control was grabbed. A hit on a control that already has an
        /// interaction and does not support several returns false without trying other cameras;
        /// only a miss is handed to Next, which can chain on.
        /// </summary>
        public bool CreateInteraction(IInteractionSource interactionSource) {
            var hit = GetControlUnderScreenPoint(interactionSource.Position);
            if (hit.control != null) {
                bool grab = true;
                if (!hit.control.SupportsMultipleInteractions()) {
                    for (int i = 0; i < this.interactions.Count; i++) {
                        if (this.interactions[i].control == hit.control) {
                            grab = false;
                            break;
                        }
                    }
                }
                if (grab) {
                    // The world point where the ray meets the control's plane; it becomes the
                    // start position for the drag threshold.
                    Vector3 pos = myCamera.ScreenToWorldPoint(new Vector3(interactionSource.Position.x, interactionSource.Position.y, hit.distance));
                    var offset = pos - hit.control.transform.position;
                    var interaction = new Interaction(pos, interactionSource, -1, hit.distance, offset) { control = hit.control, hasBegunDragging = false };
                    interactions.Add(interaction);
                    // Makes the control's ControlCamera report this camera instead of the first
                    // one found in the scene.
                    hit.control.ControlCamera = this;
                    hit.control.OnGrabbed(pos);
                    return true;
                }
                return false;
            }
            var next = Next();
            if (next != null) {
                return next.CreateInteraction(interactionSource);
            }
            return false;
        }

        public bool HitTest(Vector2 pixel) {
            return GetControlUnderScreenPoint(pixel).control != null;
        }

        class InteractionList : List<Interaction> {
            /// <summary>
            /// Stepping i back after RemoveAt re-checks the element shifted into the freed slot, so
            /// adjacent nulls are all removed.
            /// </summary>
            public void ClearNullElements() {
                for (int i = 0; i < this.Count; i++) {
                    if (this[i] == null) {
                        this.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        private class Interaction {
            public readonly IInteractionSource interactionSource;
            public readonly float depth;
            public readonly Vector3 offset;
            public readonly Vector3 startPosition;
            public Control control;
            public Vector3 position;
            public bool hasBegunDragging;
            public Interaction(Vector3 position, IInteractionSource interactionSource, int touchID, float depth, Vector3 offset) {
                startPosition = position;
                this.position = position;
                this.interactionSource = interactionSource;
                this.depth = depth;
                this.offset = offset;
            }
        }

        /// <summary>
        /// Returns the latest world position of the first interaction on c, or null if none holds
        /// it.
        /// </summary>
        public Vector3? GetInteractionPosition(Control c) {
            for (int i = 0; i < interactions.Count; i++) {
                if (interactions[i] == null) {
                    continue;
                }
                if (interactions[i].control == c) {
                    return interactions[i].position;
                }
            }
            return null;
        }

        internal void ControlDisabled(Control ctrl) {
        }

        public Control GetControlFromCoord(Vector2 point) {
            return GetControlUnderScreenPoint(point).control;
        }

        /// <summary>
        /// Every platform except the Android and iOS players, the editor included, counts as having
        /// a mouse.
        /// </summary>
        bool IsMousePlatform() {
            if (Application.platform == RuntimePlatform.Android) {
                return false;
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer) {
                return false;
            }

            return true;
        }

        struct ControlHitTest {
            public Control control;
            public float distance;
        }

        /// <summary>
        /// The nearest hit along the ray wins; with no hit, control is null and distance stays at
        /// 1000000, which is also the limit beyond which hits are ignored.
        /// </summary>
        ControlHitTest GetControlUnderScreenPoint(Vector2 point) {
            var ray = myCamera.ScreenPointToRay(point);
            var c = Control.allControls;
            Control hitControl = null;
            float hitDistance = 1000000f;
            for (int i = 0; i < c.Count; i++) {
                // Skips controls on layers this camera does not render: a control on layer 8 is
                // tested only if bit 1 << 8 is set in the culling mask.
                if (((1 << c[i].gameObject.layer) & myCamera.cullingMask) == 0) {
                    continue;
                }
                var plane = c[i].GetPlane();
                float distance;
                if (plane.Raycast(ray, out distance)) {
                    if (c[i].ContainsPoint(ray.GetPoint(distance))) {
                        if (distance < hitDistance) {
                            hitDistance = distance;
                            hitControl = c[i];
                        }
                    }
                }
            }
            return new ControlHitTest() {
                control = hitControl,
                distance = hitDistance
            };
        }

        /// <summary>
        /// Picks the deepest camera after this one in the sorted list (so at or below its depth, and
        /// two of equal depth never hand a press back and forth) that has bleeding prevention on;
        /// null if none.
        /// </summary>
        private InterfaceCamera Next() {
            InterfaceCamera cam = null;
            for (int i = allInterfaceCameras.IndexOf(this) + 1; i < allInterfaceCameras.Count; i++) {
                if (allInterfaceCameras[i].myCamera.depth > this.myCamera.depth) {
                    continue;
                }
                if (allInterfaceCameras[i] == this) {
                    continue;
                }
                if (!allInterfaceCameras[i].preventBleeding) {
                    continue;
                }
                // Ties keep the first candidate: with depths 2, 1, 1, 0, all with bleeding
                // prevention on, the depth-2 camera picks the first depth-1 camera, that one picks
                // the second, and the second picks the depth-0 camera.
                if (cam == null) {
                    cam = allInterfaceCameras[i];
                } else if (allInterfaceCameras[i].myCamera.depth > cam.myCamera.depth) {
                    cam = allInterfaceCameras[i];
                }
            }
            return cam;
        }
    }
}
