// Stands in for the Android device/OS (Mono.Android): a drawable filled with one colour. It is not the real thing.
namespace Android.Graphics.Drawables
{
    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }
}
