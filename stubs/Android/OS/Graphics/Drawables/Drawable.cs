// Stands in for the Android device/OS (Mono.Android): something that can be drawn. It is not the real thing.
namespace Android.Graphics.Drawables
{
    /// <summary>
    /// Something drawn within its bounds, through an optional colour filter.
    /// </summary>
    public abstract class Drawable : Java.Lang.Object
    {
        /// <summary>
        /// The drawable's own bounds rectangle; changing it moves the drawable.
        /// </summary>
        public Rect Bounds { get; } = new Rect();

        public ColorFilter ColorFilter { get; private set; }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
            ColorFilter = new PorterDuffColorFilter(color, mode);
        }
    }
}
