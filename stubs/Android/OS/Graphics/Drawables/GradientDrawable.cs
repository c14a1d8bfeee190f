// Stands in for the Android device/OS (Mono.Android): a shape drawable with a fill and rounded corners. It is not the
// real thing.
namespace Android.Graphics.Drawables
{
    /// <summary>
    /// A rectangle filled with a colour, its corners rounded by CornerRadius pixels.
    /// </summary>
    public class GradientDrawable : Drawable
    {
        /// <summary>
        /// The fill colour, ARGB.
        /// </summary>
        int FillColor;

        float CornerRadius;

        public void SetColor(int argb)
        {
            FillColor = argb;
        }

        public void SetCornerRadius(float radius)
        {
            CornerRadius = radius;
        }
    }
}
