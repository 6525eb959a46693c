/*
 * Sets the attached camera's event mask to zero in Awake, so objects on no layer get mouse events
 * through this camera.
 */
using UnityEngine;

namespace ZenviNo
{
    [RequireComponent (typeof(Camera))]
    public class ClearMouseEventMask : MonoBehaviour
    {
        private void Awake()
        {
            GetComponent<Camera>().eventMask = 0;
        }
    }
}
