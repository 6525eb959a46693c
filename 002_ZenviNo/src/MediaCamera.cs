/*
 * Saves screenshots as PNG files on the desktop, either when a key is pressed or on every frame
 * when recordMovie is set. In movie mode, Start fixes Time.captureFramerate so that game time
 * advances by a fixed step per frame, which spaces the captured frames evenly; it also turns the
 * flash off. TakePicture builds a file name from the base filename, the clock and a running count,
 * and captures only if no file with that name exists. It may then start the flash coroutine, which
 * fades a white overlay drawn in OnGUI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace ZenviNo
{
    public sealed class MediaCamera : MonoBehaviour
    {
        [SerializeField]
        private string filename = "Screenshot";
        [SerializeField]
        [Range(1, 5)]
        private int superSize = 1;
        [SerializeField]
        private bool recordMovie;
        [SerializeField]
        private int captureFramerate = 30;
        [SerializeField]
        private KeyCode snapshotKey = KeyCode.Space;
        [SerializeField]
        private bool flash;
        /// <summary>
        /// id counts successful captures and is part of each file name.
        /// </summary>
        private int id;
        private float flashOpacity = 0;
        private bool flashScreenshots = true;

        private Texture2D flashImage;

        private bool drawGUI = false;

        private void Start()
        {
            if (recordMovie)
            {
                flash = false;
                Time.captureFramerate = captureFramerate;
            }
        }

        private string GetNameFormatted()
        {
            // Time of day down to the millisecond, padded so names sort in capture order, then the
            // capture count, so captures within one clock tick still get names of their own.
            return DateTime.Now.ToString("HH-mm-ss-fff") + "-" + id.ToString("D5");
        }

        private void OnGUI()
        {
            if (!flashScreenshots || !drawGUI)
                return;
            
            // Create a flash image
            if (!flashImage)
            {
                flashImage = new Texture2D(1, 1, TextureFormat.ARGB32, false);
                flashImage.SetPixel(1, 1, Color.white);
                flashImage.Apply();
            }

            // A depth of -100 draws this overlay in front of OnGUI code that uses a higher depth.
            // The overlay's opacity comes from flashOpacity through GUI.color.
            GUI.depth = -100;
            GUI.color = new Color(1, 1, 1, flashOpacity);
            GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), flashImage);
        }

        /// <summary>
        /// Waits one frame, then shows the overlay and fades its opacity from 1 at 2 per second.
        /// That takes about half a second, for example about 30 frames at 60 fps.
        /// </summary>
        private IEnumerator PerformFlashOpacity()
        {
            yield return null;
            drawGUI = true;
            flashOpacity = 1;

            while (flashOpacity > 0)
            {
                flashOpacity -= Time.deltaTime * 2f;
                yield return null;
            }
            drawGUI = false;
        }
    
        private void Update()
        {
            if (recordMovie)
            {
                // Movie mode captures on every Update and ignores the snapshot key.
                TakePicture();
            }
            else if (Input.GetKeyDown(snapshotKey))
            {
                TakePicture();

                // The sound plays here for a key press, and with flash on TakePicture plays it
                // too, so one press can sound twice.
                if (GetComponent<AudioSource>())
                    GetComponent<AudioSource>().Play();
            }
        }
    
        public void TakePicture()
        {
            // id advances only when a capture is made, so a name that matches an existing file is
            // skipped without changing the count. superSize multiplies the output resolution by 1
            // to 5.
            string fullFileName = Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "/" + filename + " " + GetNameFormatted() + ".png";

            if (!File.Exists (fullFileName))
            {
                Application.CaptureScreenshot (fullFileName, superSize);
                id++;

                if (flash)
                {
                    StartCoroutine(PerformFlashOpacity());

                    if (GetComponent<AudioSource>())
                        GetComponent<AudioSource>().Play();
                }
            }
        }
    }
}
