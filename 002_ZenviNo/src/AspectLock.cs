/*
 * Letterboxes or pillarboxes the attached camera so that it renders at the
 * aspectWidth:aspectHeight ratio, centred on the screen. Start sizes the viewport once and records
 * the screen size. Update runs the sizing again only when the screen width or height differs from
 * the last recorded values.
 */
using UnityEngine;

namespace ZenviNo
{
    [RequireComponent(typeof(Camera))]
    public sealed class AspectLock : MonoBehaviour
    {
        [SerializeField]
        private int aspectWidth;
        [SerializeField]
        private int aspectHeight;

        private int lastScreenWidth;
        private int lastScreenHeight;

        /// <summary>
        /// In the editor, Reset sets a 3:4 portrait ratio as the default.
        /// </summary>
        private void Reset()
        {
            aspectWidth = 3;
            aspectHeight = 4;
        }

        private void Start()
        {
            UpdateViewport();

            lastScreenWidth = Screen.width;
            lastScreenHeight = Screen.height;
        }

        private void Update()
        {
            if (Screen.width != lastScreenWidth || Screen.height != lastScreenHeight)
            {
                UpdateViewport();
                lastScreenWidth = Screen.width;
                lastScreenHeight = Screen.height;
            }
        }

        /// <summary>
        /// Worked example: at 1920x1080 (ratio about 1.78) with 3:4 (0.75), the target is narrower
        /// than the screen, so the pixel rect becomes 810x1080 at the left edge. The normalized
        /// rect is then shifted so that x is 0.5 minus half its width, about 0.29, which centres
        /// it.
        /// </summary>
        private void UpdateViewport()
        {
            // Scale the height correctly for the screen
            float bl = ((float)Screen.width / ((float)Screen.height));
            float device = (float)aspectWidth / (float)aspectHeight;
            // A target narrower than the screen keeps the full height and trims the width;
            // otherwise it keeps the full width and trims the height.
            if (device < bl)
            {
                GetComponent<Camera>().pixelRect = new Rect(0, 0, Screen.height * device, Screen.height);
            }
            else
            {
                GetComponent<Camera>().pixelRect = new Rect(0, 0, Screen.width, Screen.width / device);
            }
    
            Rect r = GetComponent<Camera>().rect;
            r.x = 0.5f - r.width * 0.5f;
            r.y = 0.5f - r.height * 0.5f;
            GetComponent<Camera>().rect = r;
        }
    }
}
