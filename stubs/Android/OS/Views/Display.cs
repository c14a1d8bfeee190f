// Stands in for the Android device/OS (Mono.Android): the device's screen. It is not the real thing.
namespace Android.Views
{
    /// <summary>
    /// The screen and how far it is turned from upright.
    /// </summary>
    public sealed class Display : Java.Lang.Object
    {
        internal static readonly Display Default = new Display();

        Display()
        {
        }

        public SurfaceOrientation Rotation { get; internal set; }
    }
}
