/*
 * Every callback is empty, and both OnDragBegan and OnScrolled return false, so this control turns
 * down drags and scrolls and reacts to no input.
 */
using UnityEngine;

namespace ZenviNo
{
    public class Dummy : Control
    {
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

        protected internal override void OnReleased(Vector3 delta)
        {
        }

        protected internal override void OnCancelled()
        {
        }

        protected internal override bool OnScrolled(float amount)
        {
            return false;
        }
    }
}
