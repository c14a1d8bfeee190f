// Stands in for the Android device/OS (Mono.Android): the orientations an activity can ask for. It is not the real
// thing.
namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        Sensor = 4,
        SensorLandscape = 6,
    }
}
