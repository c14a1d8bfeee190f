// Stands in for the Android device/OS (Mono.Android): the size and density of the screen. It is not the real thing.
namespace Android.Util
{
    /// <summary>
    /// The screen's size in pixels and its density (pixels per density-independent pixel).
    /// </summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }

        public int HeightPixels { get; set; }

        public float Density { get; set; }
    }
}
