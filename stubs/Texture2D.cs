// Stand-in for Unity's Texture2D (engine stand-in; see README).
using StbImageSharp;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        // Row-major, bottom row first, as Unity keeps them.
        private Color[] pixels;
        public TextureFormat format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// The mipmap flag is ignored and only one level is kept; Unity builds a mip chain when it
        /// is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_Width = width; m_Height = height; this.format = format;
            pixels = new Color[width * height];
        }

        public Color[] GetPixels() => (Color[])pixels.Clone();

        private int Index(int x, int y)
        {
            // Repeat wrap mode: coordinates outside the texture wrap round.
            int w = m_Width, h = m_Height;
            x %= w; if (x < 0) x += w;
            y %= h; if (y < 0) y += h;
            return y * w + x;
        }

        public Color GetPixel(int x, int y) => pixels[Index(x, y)];
        public void SetPixel(int x, int y, Color color) { pixels[Index(x, y)] = color; }
        /// <summary>
        /// Does nothing here; Unity uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        public bool LoadImage(byte[] data)
        {
            ImageResult img;
            try { img = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha); }
            catch { return false; }
            if (img == null || img.Data == null) return false;
            int w = m_Width = img.Width, h = m_Height = img.Height;
            pixels = new Color[w * h];
            for (int y = 0; y < h; y++)
            {
                // stb gives the top row first; store the bottom row first.
                int src = (h - 1 - y) * w * 4;
                for (int x = 0; x < w; x++, src += 4)
                    pixels[y * w + x] = new Color(img.Data[src] / 255f, img.Data[src + 1] / 255f,
                        img.Data[src + 2] / 255f, img.Data[src + 3] / 255f);
            }
            return true;
        }

        public override string ToString() => $"Texture2D {name} {m_Width}x{m_Height}";
    }
}
