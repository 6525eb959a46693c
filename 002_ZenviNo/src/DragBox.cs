/*
 * A control that the user drags along local x and/or y, with optional drift after release and
 * optional clamping of its local position. OnGrabbed zeroes the velocity and marks the drag as
 * active. OnDragged translates by each delta and clamps. OnReleased stores the last delta as the
 * velocity and ends the drag. While allowDrifting is set, Update then keeps translating by that
 * velocity and eases it toward zero. Update also clamps every frame, so a position pushed out of
 * range by drift, scrolling or other code is pulled back within a frame.
 */
using UnityEngine;

namespace ZenviNo
{
    public class DragBox : Control
    {
        /// <summary>
        /// x and y switch movement on or off per axis; a disabled axis ignores both drag deltas and
        /// drift velocity.
        /// </summary>
        [SerializeField]
        private bool x;
        [SerializeField]
        private bool y;
        /// <summary>
        /// constrain clamps y to yMin..yMax, and constrainX clamps x to xMin..xMax. The bounds are
        /// compared with localPosition, so they are in the parent's space.
        /// </summary>
        [SerializeField]
        private bool constrain;
        [SerializeField]
        private bool constrainX;
        [SerializeField]
        private bool constraintBouncing;
        [SerializeField]
        private float yMin;
        [SerializeField]
        private float yMax;
        [SerializeField]
        private float xMin;
        [SerializeField]
        private float xMax;
        [SerializeField]
        private bool scrollable;
        [SerializeField]
        private bool allowDrifting;
        [SerializeField]
        private bool pinchToScale;

        /// <summary>
        /// The velocity is a displacement per frame, not per second: Update adds all of it each
        /// frame.
        /// </summary>
        private Vector3 velocity;
        private bool dragging;

        private void Update()
        {
            // Drift translates by the velocity, then Lerps it toward zero by 5*deltaTime. Worked
            // example: at 60 fps the factor is about 0.083, so a velocity of 12 becomes about 11
            // in the next frame. It keeps shrinking by that share each frame instead of stopping
            // at a fixed time.
            if (!dragging && allowDrifting)
            {
                transform.Translate(x ? velocity.x : 0f, y ? velocity.y : 0f, 0f);
                velocity = Vector3.Lerp(velocity, Vector3.zero, 5f * Time.deltaTime);
            }

            if (constrain)
            {
                // Clamping also zeroes that axis's velocity, so drift stops at the bound instead
                // of pushing against it every frame.
                if (transform.localPosition.y > yMax)
                {
                    velocity.y = 0;
                    var pos = transform.localPosition;
                    pos.y = yMax;
                    transform.localPosition = pos;
                }
                if (transform.localPosition.y < yMin)
                {
                    velocity.y = 0;
                    var pos = transform.localPosition;
                    pos.y = yMin;
                    transform.localPosition = pos;
                }
            }

            if (constrainX)
            {
                if (transform.localPosition.x < xMin)
                {
                    velocity.x = 0;
                    var pos = transform.localPosition;
                    pos.x = xMin;
                    transform.localPosition = pos;
                }
                if (transform.localPosition.x > xMax)
                {
                    velocity.x = 0;
                    var pos = transform.localPosition;
                    pos.x = xMax;
                    transform.localPosition = pos;
                }
            }
        }
        

        // Override some methods

        protected internal override void OnGrabbed(Vector3 position)
        {
            this.velocity = Vector3.zero;
            this.dragging = true;
        }

        protected internal override bool OnDragBegan(Vector3 delta)
        {
            // Denying a drag means that we wont receive anymore drag calls
            return true;
        }

        protected internal override void OnDragged(Vector3 delta)
        {
            // The velocity is cleared during a drag, so only the delta at release sets the drift.
            this.velocity = Vector3.zero;
            transform.Translate(x ? delta.x : 0f, y ? delta.y : 0f, 0f);
            if (constrain)
            {
                if (transform.localPosition.y > yMax)
                {
                    velocity.y = 0;
                    var pos = transform.localPosition;
                    pos.y = yMax;
                    transform.localPosition = pos;
                }
                if (transform.localPosition.y < yMin)
                {
                    velocity.y = 0;
                    var pos = transform.localPosition;
                    pos.y = yMin;
                    transform.localPosition = pos;
                }
            }
            if (constrainX)
            {
                if (transform.localPosition.x < xMin)
                {
                    velocity.x = 0;
                    var pos = transform.localPosition;
                    pos.x = xMin;
                    transform.localPosition = pos;
                }
                if (transform.localPosition.x > xMax)
                {
                    velocity.x = 0;
                    var pos = transform.localPosition;
                    pos.x = xMax;
                    transform.localPosition = pos;
                }
            }
        }

        /// <summary>
        /// The release delta becomes the drift velocity, so a fast final move flings the box and a
        /// zero delta leaves it still.
        /// </summary>
        protected internal override void OnReleased(Vector3 delta)
        {
            velocity = delta;

            this.dragging = false;
        }

        protected internal override void OnCancelled()
        {
        }

        /// <summary>
        /// The scroll amount only moves y, and only when y is enabled. A scrollable box returns
        /// true even when y is disabled, and a non-scrollable box returns false. x is not clamped
        /// here; Update clamps it in the next frame.
        /// </summary>
        protected internal override bool OnScrolled(float amount)
        {
            // Support page scrolling when content is bigger than page
            if (scrollable)
            {
                if (y)
                {
                    transform.Translate(0f, amount, 0f);
                }
                velocity = Vector3.zero;

                if (constrain)
                {
                    if (transform.localPosition.y > yMax)
                    {
                        velocity.y = 0;
                        var pos = transform.localPosition;
                        pos.y = yMax;
                        transform.localPosition = pos;
                    }
                    if (transform.localPosition.y < yMin)
                    {
                        velocity.y = 0;
                        var pos = transform.localPosition;
                        pos.y = yMin;
                        transform.localPosition = pos;
                    }
                }
                return true;
            }

            return false;
        }
    }
}
