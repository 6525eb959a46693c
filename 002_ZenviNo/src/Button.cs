/*
 * A control that reports a press when it is released. It ignores grab, scroll and cancel, and it
 * turns down drags. On release it calls ButtonHandler and then, if a target is set, sends the
 * action message to that target with the button as the argument.
 */
using System;
using UnityEngine;

namespace ZenviNo
{
    public class Button : Control
    {
        /// <summary>
        /// Gets or sets the action to execute when the button is pressed.
        /// </summary>
        public Action<Button> ButtonHandler { get; set; }

        // Override some methods

        protected internal override void OnGrabbed(Vector3 position)
        {
        }

        protected internal override bool OnDragBegan(Vector3 delta)
        {
            return false;
        }

        protected internal override void OnDragged(Vector3 delta)
        {
        }

        /// <summary>
        /// The delegate and the message both fire, so a listener wired both ways runs twice for one
        /// press.
        /// </summary>
        protected internal override void OnReleased(Vector3 delta)
        {
            ButtonHandler?.Invoke(this);
            if (target != null)
            {
                target.SendMessage(action, this);
            }
        }

        protected internal override void OnCancelled()
        {
        }

        /// <summary>
        /// Returning false leaves the scroll unhandled.
        /// </summary>
        protected internal override bool OnScrolled(float amount)
        {
            return false;
        }
    }
}
