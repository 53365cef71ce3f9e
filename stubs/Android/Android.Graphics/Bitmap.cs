// Stands in for Android.Graphics.Bitmap (+CompressFormat), BitmapFactory and the Android.Graphics.Drawables namespace (Mono.Android):
// RGBA pixels decoded from PNG/JPEG/BMP/GIF, scaled (nearest pixel when not filtered, as Android does) and compressed to JPEG or PNG.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace Android.Graphics
{
    public sealed class Bitmap : Java.Lang.Object
    {
        private readonly byte[] _rgba;

        private Bitmap(int width, int height, byte[] rgba)
        {
            Width = width;
            Height = height;
            _rgba = rgba;
        }

        public int Width { get; }

        public int Height { get; }

        public sealed class CompressFormat
        {
            private CompressFormat(string name)
            {
                Name = name;
            }

            public string Name { get; }

            public static CompressFormat Jpeg { get; } = new CompressFormat("JPEG");

            public static CompressFormat Png { get; } = new CompressFormat("PNG");
        }

        internal static Bitmap Decode(byte[] data, int offset, int length)
        {
            try
            {
                var bytes = new byte[length];
                Array.Copy(data, offset, bytes, 0, length);
                var image = ImageResult.FromMemory(bytes, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                return new Bitmap(image.Width, image.Height, image.Data);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            if (dstWidth <= 0 || dstHeight <= 0) throw new Java.Lang.IllegalArgumentException("width and height must be > 0");
            var rgba = new byte[dstWidth * dstHeight * 4];
            for (int y = 0; y < dstHeight; y++)
            {
                for (int x = 0; x < dstWidth; x++)
                {
                    int sx, sy;
                    int target = (y * dstWidth + x) * 4;
                    if (!filter)
                    {
                        sx = Math.Min(src.Width - 1, x * src.Width / dstWidth);
                        sy = Math.Min(src.Height - 1, y * src.Height / dstHeight);
                        Array.Copy(src._rgba, (sy * src.Width + sx) * 4, rgba, target, 4);
                        continue;
                    }
                    // Filtered: the average of the source pixels the target pixel covers.
                    int x0 = x * src.Width / dstWidth, x1 = Math.Max(x0 + 1, (x + 1) * src.Width / dstWidth);
                    int y0 = y * src.Height / dstHeight, y1 = Math.Max(y0 + 1, (y + 1) * src.Height / dstHeight);
                    // Averaging every covered source pixel per channel differs from Android, which
                    // filters bilinearly when filter is true, so filtered results need not match a
                    // device pixel for pixel.
                    for (int c = 0; c < 4; c++)
                    {
                        int sum = 0, n = 0;
                        for (sy = y0; sy < y1 && sy < src.Height; sy++)
                            for (sx = x0; sx < x1 && sx < src.Width; sx++, n++)
                                sum += src._rgba[(sy * src.Width + sx) * 4 + c];
                        rgba[target + c] = (byte)(sum / Math.Max(1, n));
                    }
                }
            }
            return new Bitmap(dstWidth, dstHeight, rgba);
        }

        /// <summary>
        /// Any quality is taken and true is always returned, while Android throws
        /// IllegalArgumentException for a quality outside 0 to 100.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            var writer = new ImageWriter();
            if (format == CompressFormat.Jpeg)
                writer.WriteJpg(_rgba, Width, Height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, quality);
            else
                writer.WritePng(_rgba, Width, Height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return true;
        }
    }

    public static class BitmapFactory
    {
        /// <summary>The decoded image, or null when the bytes are no image.</summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => Bitmap.Decode(data, offset, length);
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }
}
