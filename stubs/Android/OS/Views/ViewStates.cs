// Stands in for the Android device/OS (Mono.Android): whether a view or window shows. It is not the real thing.
namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }
}
