// Stands in for the Android device/OS (Mono.Android): a colour as 32-bit ARGB. It is not the real thing.
using System;
using System.Globalization;

namespace Android.Graphics
{
    /// <summary>
    /// A colour: alpha, red, green and blue in one int, 0xAARRGGBB.
    /// </summary>
    public struct Color
    {
        readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public static Color Transparent => new Color(0);

        public static Color White => new Color(unchecked((int)0xFFFFFFFF));

        public byte A => (byte)(argb >> 24);

        public byte R => (byte)(argb >> 16);

        public byte G => (byte)(argb >> 8);

        public byte B => (byte)argb;

        public static Color Argb(int alpha, int red, int green, int blue)
        {
            return new Color((alpha & 0xFF) << 24 | (red & 0xFF) << 16 | (green & 0xFF) << 8 | (blue & 0xFF));
        }

        public static Color Rgb(int red, int green, int blue) => Argb(0xFF, red, green, blue);

        /// <summary>
        /// Reads "#RRGGBB" (opaque) or "#AARRGGBB"; anything else throws ArgumentException("Unknown color").
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            if (colorString != null && colorString.StartsWith("#") && (colorString.Length == 7 || colorString.Length == 9)
                && uint.TryParse(colorString.Substring(1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uint value))
                return new Color(unchecked((int)(colorString.Length == 7 ? value | 0xFF000000 : value)));
            throw new ArgumentException("Unknown color");
        }

        public static implicit operator int(Color color) => color.argb;

        public override string ToString() => "Color [A=" + A + ", R=" + R + ", G=" + G + ", B=" + B + "]";
    }
}
