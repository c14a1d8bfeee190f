// Stands in for the Android device/OS (Mono.Android): a point with float coordinates. It is not the real thing.
namespace Android.Graphics
{
    public class PointF : Java.Lang.Object
    {
        public PointF()
        {
        }

        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }

        public void Set(float x, float y)
        {
            X = x;
            Y = y;
        }

        public void Set(PointF p)
        {
            Set(p.X, p.Y);
        }
    }
}
