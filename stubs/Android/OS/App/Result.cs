// Stands in for the Android device/OS (Mono.Android): the outcome an activity reports back. It is not the real thing.
namespace Android.App
{
    public enum Result
    {
        Ok = -1,
        Canceled = 0,
        FirstUser = 1,
    }
}
