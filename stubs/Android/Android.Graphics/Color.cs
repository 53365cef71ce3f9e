// Stands in for Android.Graphics.Color (Mono.Android): an ARGB colour.
namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb)
        {
            ToArgb = argb;
        }

        public Color(int r, int g, int b, int a = 255)
        {
            ToArgb = (a << 24) | (r << 16) | (g << 8) | b;
        }

        /// <summary>
        /// A property here, where Mono.Android's Color has a ToArgb() method.
        /// </summary>
        public int ToArgb { get; }

        public byte A => (byte)(ToArgb >> 24);
        public byte R => (byte)(ToArgb >> 16);
        public byte G => (byte)(ToArgb >> 8);
        public byte B => (byte)ToArgb;

        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Transparent => new Color(0);

        public static implicit operator int(Color color) => color.ToArgb;

        public override string ToString() => $"#{ToArgb:X8}";
    }
}
