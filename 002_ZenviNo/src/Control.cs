/*
 * Base for on-screen controls, each a rectangle of the given size in its local x-y plane, facing
 * along its forward axis. Enabled controls sit in a shared static list that InterfaceCamera scans
 * for ray hits. The camera then drives them through the abstract grab, drag, release and cancel
 * hooks, and a drag or scroll a control declines can pass to the nearest ancestor control, found
 * by FindContainer.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZenviNo {
    /// <summary>
    /// A base class for the control system.
    /// </summary>
    public abstract class Control : MonoBehaviour {
        public Vector2 size = Vector2.one;
        public Vector2 center = Vector2.zero;

        /// <summary>
        /// Filled by OnEnable and emptied by OnDisable, so only enabled controls can be hit.
        /// </summary>
        internal static List<Control> allControls = new List<Control>();

        private InterfaceCamera m_ControlCamera;

        /// <summary>
        /// Falls back to the first InterfaceCamera found in the scene until a camera that grabs
        /// this control assigns itself.
        /// </summary>
        public InterfaceCamera ControlCamera {
            get {
                if (m_ControlCamera == null) {
                    m_ControlCamera = GameObject.FindObjectOfType<InterfaceCamera>();
                }
                return m_ControlCamera;
            }
            internal set {
                m_ControlCamera = value;
            }
        }

        public GameObject target;

        public string action;

        public bool multiInteractions;

        private Plane plane;

        private ControlState state;

        private int grabCount;

        /// <summary>
        /// grabCount lets interactions overlap: after two grabs and one release the count is 1, and
        /// the state stays Grabbed until the second release.
        /// </summary>
        internal void _OnGrabbed(Vector3 position) {
            state = ControlState.Grabbed;
            grabCount++;
            OnGrabbed(position);
        }

        internal void _OnReleased(Vector3 delta) {
            --grabCount;
            if (grabCount == 0) {
                state = ControlState.Normal;
            }
            OnReleased(delta);
        }

        protected internal abstract void OnGrabbed(Vector3 position);

        protected internal abstract bool OnDragBegan(Vector3 delta);

        protected internal abstract void OnDragged(Vector3 delta);

        protected internal abstract void OnReleased(Vector3 delta);

        protected internal abstract void OnCancelled();

        /// <summary>
        /// Returning false marks the scroll as unhandled, so the camera offers it to the container
        /// control.
        /// </summary>
        protected internal virtual bool OnScrolled(float amount) {
            return false;
        }

        /// <summary>
        /// When false, a camera refuses a new interaction on this control while another one is
        /// still active on it.
        /// </summary>
        protected internal virtual bool SupportsMultipleInteractions() {
            return false;
        }

        protected virtual void OnEnable() {
            allControls.Add(this);
        }

        protected virtual void OnDisable() {
            allControls.Remove(this);
        }

        /// <summary>
        /// Starts at the parent, not this object, and returns the nearest ancestor that has a
        /// Control, or null at the root.
        /// </summary>
        internal Control FindContainer() {
            var myTransform = transform;
            while (true) {
                if (myTransform.parent == null) {
                    return null;
                }
                if (myTransform.parent.GetComponent<Control>()) {
                    return myTransform.parent.GetComponent<Control>();
                }
                myTransform = myTransform.parent;
            }
        }

        internal bool ContainsPoint(Vector3 point) {
            FindTransform();
            // Local z is ignored and the bounds are strict, so with size (2, 1) the local point
            // (0.9, 0.4) is inside but (1, 0), on the edge, is not.
            var localPoint = myTransform.InverseTransformPoint(point);
            if (localPoint.x < size.x * 0.5f && localPoint.x > -size.x * 0.5f && localPoint.y < size.y * 0.5f && localPoint.y > -size.y * 0.5f) {
                return true;
            }
            return false;
        }

        protected void InvokeAction<T>(T sender) {
            // Calls the method named by action on target's components, passing sender.
            target.SendMessage(action, sender);
        }

        void OnDrawGizmosSelected() {
            var old = Gizmos.color;
            var oldMatrix = Gizmos.matrix;
            Gizmos.color = Color.white;
            // Draws the hit rectangle in local space, then restores the color and matrix so other
            // gizmos are unaffected.
            Gizmos.matrix = transform.localToWorldMatrix;
            Gizmos.DrawWireCube(Vector3.zero, size);
            Gizmos.color = old;
            Gizmos.matrix = oldMatrix;
        }

        private Transform myTransform;

        void Reset() {
            UpdateSizeBasedOnMeshFilter();
        }

        /// <summary>
        /// Copies only the x and y extents of the mesh bounds; without a MeshFilter or mesh, size
        /// keeps its current value.
        /// </summary>
        public void UpdateSizeBasedOnMeshFilter() {
            var meshFilter = GetComponent<MeshFilter>();
            if (meshFilter != null && meshFilter.sharedMesh != null) {
                this.size.x = meshFilter.sharedMesh.bounds.size.x;
                this.size.y = meshFilter.sharedMesh.bounds.size.y;
            }
        }

        internal Plane GetPlane() {
            FindTransform();
            // The plane passes through the control's origin with the forward axis as its normal,
            // which is the rectangle that ContainsPoint checks.
            plane.SetNormalAndPosition(myTransform.forward, myTransform.position);
            return plane;
        }

        private void FindTransform() {
            if (myTransform == null) {
                myTransform = transform;
            }
        }
    }
}
