// Stands in for the Android device/OS (Mono.Android): what a service asks for should it be killed. It is not the
// real thing.
namespace Android.App
{
    public enum StartCommandResult
    {
        Sticky = 1,
        NotSticky = 2,
    }
}
