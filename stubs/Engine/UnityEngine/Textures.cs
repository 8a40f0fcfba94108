// Stand-in for Unity's textures: Texture2D (colours as floats, bottom-left origin), RenderTexture,
// with PNG through StbImageSharp and StbImageWriteSharp.
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal Color[] pixels;
        public int width { get; private set; }
        public int height { get; private set; }

        protected void Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }
    }

    public sealed class RenderTexture : Texture
    {
        public static RenderTexture active;

        /// <summary>
        /// The depth argument is ignored in this stub, while Unity creates a depth buffer with that
        /// many bits.
        /// </summary>
        public RenderTexture(int width, int height, int depth) => Resize(width, height);
    }

    public sealed class Texture2D : Texture
    {
        public TextureFormat format { get; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            Resize(width, height);
            format = textureFormat;
        }

        /// <summary>
        /// Coordinates out of range are always clamped to the edge in this stub, while Unity clamps
        /// or repeats them according to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
        public Color[] GetPixels(int miplevel = 0) => (Color[])pixels.Clone();

        public void SetPixels(Color[] colors, int miplevel = 0)
        {
            if (colors.Length != pixels.Length) throw new ArgumentException("SetPixels needs " + pixels.Length + " colours, not " + colors.Length);
            colors.CopyTo(pixels, 0);
        }

        /// <summary>
        /// Apply does nothing in this stub, while Unity uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>Copies the rectangle of RenderTexture.active to destX, destY.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    SetPixel(destX + x, destY + y, from.pixels[((int)source.y + y) * from.width + (int)source.x + x]);
        }

        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)MathF.Floor(x), y0 = (int)MathF.Floor(y);
            Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), x - x0);
            Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), x - x0);
            return Color.Lerp(bottom, top, y - y0);
        }

        public byte[] EncodeToPNG()
        {
            var data = new byte[pixels.Length * 4];
            for (int i = 0; i < pixels.Length; i++)
                for (int channel = 0; channel < 4; channel++)
                    data[Flip(i) * 4 + channel] = (byte)MathF.Round(Math.Clamp(pixels[i][channel], 0, 1) * 255);
            using var stream = new MemoryStream();
            new ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }

        /// <summary>Takes the image's size; data that is no image returns false and changes nothing.</summary>
        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try { image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            Resize(image.Width, image.Height);
            for (int i = 0; i < pixels.Length; i++)
            {
                int at = Flip(i) * 4;
                pixels[i] = new Color(image.Data[at] / 255f, image.Data[at + 1] / 255f, image.Data[at + 2] / 255f, image.Data[at + 3] / 255f);
            }
            return true;
        }

        /// <summary>The index of pixel i in an image whose rows run from the top.</summary>
        int Flip(int i) => (height - 1 - i / width) * width + i % width;
    }
}
