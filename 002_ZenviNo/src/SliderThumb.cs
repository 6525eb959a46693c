/*
 * A control that slides along the straight segment from emptyPosition to fullPosition and holds a
 * value from 0 to 1. While it is dragged, the pointer position is projected onto that segment. The
 * value is the fraction of the way from the empty end, and the thumb snaps to the matching point.
 * SetSliderValue sets the value from code. Both routes move the thumb, call ValueChangedHandler
 * and, when a target is set, send it the action message.
 */
using System;
using UnityEngine;

namespace ZenviNo
{
    public class SliderThumb : Control
    {
        /// <summary>
        /// These are positions in the parent's space, since UpdatePosition writes them to
        /// localPosition.
        /// </summary>
        [SerializeField]
        private Vector3 emptyPosition;
        [SerializeField]
        private Vector3 fullPosition;
        [SerializeField]
        private bool autoInitialize;
        [SerializeField]
        private float defaultSliderValue;

        /// <summary>
        /// Gets or sets the action to execute when the thumb's value changes.
        /// </summary>
        public Action<SliderThumb> ValueChangedHandler { get; set; }

        private float m_SliderValue = 0f;
        /// <summary>
        /// The gap between the grab point and the thumb's origin. It is subtracted later, so the
        /// thumb keeps that gap instead of jumping its origin to the pointer.
        /// </summary>
        private Vector3 offset;

        /// <summary>
        /// With autoInitialize, the thumb starts at defaultSliderValue without notifying the
        /// handler or the target. Otherwise the value stays 0 and the thumb keeps the position it
        /// was placed at.
        /// </summary>
        private void Awake()
        {
            if (autoInitialize)
            {
                m_SliderValue = defaultSliderValue;
                this.UpdatePosition();
            }
        }

        private void OnValidate()
        {
            // Editor validation keeps the default value within 0 to 1.
            this.defaultSliderValue = Mathf.Clamp01(this.defaultSliderValue);
        }

        protected internal override void OnGrabbed(Vector3 position)
        {
            offset = position - transform.position;
        }

        protected internal override bool OnDragBegan(Vector3 delta)
        {
            return true;
        }

        protected internal override void OnDragged(Vector3 delta)
        {
            // Uses the current pointer position (the stored one plus this move's delta), so the
            // value always tracks the pointer.
            m_SliderValue = GetProgressForPosition(ControlCamera.GetInteractionPosition(this).Value + delta);
            // The thumb moves before listeners run, so they see the new position as well as the
            // new value.
            this.UpdatePosition();
            ValueChangedHandler?.Invoke(this);

            if (target != null)
            {
                target.SendMessage(action, this);
            }
        }

        protected internal override void OnReleased(Vector3 delta)
        {
        }

        protected internal override void OnCancelled()
        {
        }

        /// <summary>
        /// Gets a normalized value representing the thumb's position between its "empty" and "full" positions.
        /// </summary>
        public float GetSliderValue()
        {
            return m_SliderValue;
        }

        /// <summary>
        /// Clamps the value, moves the thumb and notifies the handler and the target just as a drag would.
        /// </summary>
        public void SetSliderValue(float newValue)
        {
            // Clamping keeps the value in 0..1. The handler and the target are notified even if
            // the value has not changed.
            m_SliderValue = Mathf.Clamp01(newValue);
            this.UpdatePosition();
            ValueChangedHandler?.Invoke(this);

            if (target != null)
            {
                target.SendMessage(action, this);
            }
        }

        private void UpdatePosition()
        {
            transform.localPosition = Vector3.Lerp(emptyPosition, fullPosition, m_SliderValue);
        }

        /// <summary>
        /// Works in world space, transforming the endpoints through the parent when there is one.
        /// Worked example: with A at (0,0) and B at (4,0), a pointer minus offset at (3,2) projects
        /// to (3,0), giving 3/4 = 0.75.
        /// </summary>
        private float GetProgressForPosition(Vector3 position)
        {
            Vector3 A = emptyPosition;
            Vector3 B = fullPosition;
            if (transform.parent)
            {
                A = transform.parent.TransformPoint(emptyPosition);
                B = transform.parent.TransformPoint(fullPosition);
            }

            float fullDist = Vector3.Distance(A, B);
            Vector3 C = GetClosetPoint(A,B, position - offset, true);
            return Vector3.Distance(A, C) / fullDist;
        }

        /// <summary>
        /// Projects P onto the line through A and B using only x and y, so differences in z do not
        /// affect t. With segmentClamp, t is held to 0..1, which keeps the point on the segment.
        /// </summary>
        private Vector3 GetClosetPoint(Vector3 A, Vector3 B, Vector3 P, bool segmentClamp)
        {
            Vector3 AP = P - A;
            Vector3 AB = B - A;
            float ab2 = AB.x*AB.x + AB.y*AB.y;
            float apab = AP.x * AB.x + AP.y * AB.y;
            float t = apab / ab2;
            if (segmentClamp)
            {
                if (t < 0.0f) t = 0.0f;
                else if (t > 1.0f) t = 1.0f;
            }
            Vector3 Closest = A + AB * t;
            return Closest;
        }
    }
}
