// Stands in for the Android device/OS (Mono.Android): the device configuration an activity runs in. It is not the
// real thing.
namespace Android.Content.Res
{
    /// <summary>
    /// The device configuration passed to OnConfigurationChanged; the screen's rotation is read from the display.
    /// </summary>
    public class Configuration : Java.Lang.Object
    {
    }
}
