// Stand-in for Unity's WebCamTexture and WebCamDevice (engine stand-in; there is no camera, see README).
namespace UnityEngine
{
    public struct WebCamDevice
    {
        public string name { get; internal set; }
        public bool isFrontFacing { get; internal set; }
    }

    public class WebCamTexture : Texture
    {
        /// <summary>
        /// This always gives the same two fixed entries, with the front camera first, whereas Unity
        /// lists the cameras the device actually has.
        /// </summary>
        public static WebCamDevice[] devices => new[]
        {
            new WebCamDevice { name = "Front Camera", isFrontFacing = true },
            new WebCamDevice { name = "Back Camera", isFrontFacing = false },
        };

        public string deviceName;
        public int requestedWidth = 640, requestedHeight = 480;
        private bool playing;

        public WebCamTexture() : this(devices[0].name) { }
        public WebCamTexture(string deviceName) { this.deviceName = deviceName; name = deviceName; }

        public bool isPlaying => playing;
        public void Play() { playing = true; }
        public void Stop() { playing = false; }

        // Unity reports 16x16 until the camera has started.
        public override int width => playing ? requestedWidth : 16;
        public override int height => playing ? requestedHeight : 16;

        public override string ToString() => $"WebCamTexture {deviceName} {width}x{height}" + (playing ? " playing" : "");
    }
}
