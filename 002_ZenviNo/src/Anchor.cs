/*
 * Places this object at a fixed point in a camera's view: horizontal and vertical run 0 to 1
 * across the viewport, and depth is the distance in front of the camera.
 */
using System;
using UnityEngine;

namespace ZenviNo
{
    public class Anchor : MonoBehaviour
    {
        [SerializeField]
        private Camera cam;

        [Range(0f, 1f)]
        [SerializeField]
        private float horizontal;

        [Range(0f, 1f)]
        [SerializeField]
        private float vertical;

        [SerializeField]
        private float depth;

        /// <summary>
        /// Start calls this once, so later changes to the camera or the fields only take effect
        /// when it is called again.
        /// </summary>
        public void UpdatePosition()
        {
            this.transform.position = this.cam.ViewportToWorldPoint(new Vector3(this.horizontal, this.vertical, this.depth));
        }

        private void Start()
        {
            this.UpdatePosition();
        }
    }
}
