// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
namespace Xamarin.Forms
{
    public enum AndroidTitleBarVisibility
    {
        Default = 0,
        Never = 1
    }
}
