/*
 * Destroys its game object life seconds after Start. When detachChildren is set, it first detaches
 * the children so that they survive as root objects.
 */
using UnityEngine;

namespace ZenviNo
{
    public sealed class TimedObjectDestructor : MonoBehaviour
    {
        [SerializeField]
        private bool detachChildren;
        [SerializeField]
        private float life= 3.0f;

        private void Start()
        {
            Invoke("KillNow", life);
        }

        private void KillNow()
        {
            if (detachChildren)
            {
                transform.DetachChildren();
            }
            Destroy(gameObject);
        }
    }
}
