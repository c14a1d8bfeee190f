// Stands in for the Android device/OS (Mono.Android): a colour blended over a drawable. It is not the real thing.
namespace Android.Graphics
{
    /// <summary>
    /// Blends one colour over everything a drawable draws.
    /// </summary>
    public class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
        {
            Color = color;
            Mode = mode;
        }

        public Color Color { get; }

        public PorterDuff.Mode Mode { get; }
    }
}
