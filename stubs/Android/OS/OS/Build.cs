// Stands in for the Android device/OS (Mono.Android): the build of the OS the device runs. It is not the real thing.
namespace Android.OS
{
    /// <summary>
    /// The OS build of this device: Android 9 (API level 28).
    /// </summary>
    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;

            public static string Release => "9";
        }
    }
}
