// Stand-in for Unity's Texture2D: it keeps its pixels, and EncodeToJPG hands them to the real
// encoder of the NuGet package StbImageWriteSharp.
using System;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24
    }

    public class Texture2D : Object
    {
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        /// <summary>
        /// Format and mip chain are ignored here; Unity uses them to choose how pixels are stored.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height)
        {
        }

        public int width { get; }
        public int height { get; }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
            {
                Array.Copy(pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
            }
            return block;
        }

        public void SetPixels(Color[] colors)
        {
            colors.CopyTo(pixels, 0);
        }

        /// <summary>
        /// Apply does nothing here, unlike Unity, which uploads the pixels to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        // Unity's rows run bottom to top; the JPEG's run top to bottom.
        public byte[] EncodeToJPG()
        {
            var rgb = new byte[width * height * 3];
            for (int i = 0; i < pixels.Length; i++)
            {
                int target = ((height - 1 - i / width) * width + i % width) * 3;
                rgb[target] = (byte)(Math.Clamp(pixels[i].r, 0f, 1f) * 255);
                rgb[target + 1] = (byte)(Math.Clamp(pixels[i].g, 0f, 1f) * 255);
                rgb[target + 2] = (byte)(Math.Clamp(pixels[i].b, 0f, 1f) * 255);
            }
            using (var stream = new MemoryStream())
            {
                new ImageWriter().WriteJpg(rgb, width, height, ColorComponents.RedGreenBlue, stream, 75);
                return stream.ToArray();
            }
        }
    }
}
