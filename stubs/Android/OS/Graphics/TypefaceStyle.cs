// Stands in for the Android device/OS (Mono.Android): the style of a font. It is not the real thing.
namespace Android.Graphics
{
    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }
}
