// Stands in for the Android support library (Android.Support.V4.Content), which the app imports but does not use. It
// is not the real thing.
namespace Android.Support.V4.Content
{
    /// <summary>
    /// Placeholder so that the namespace exists.
    /// </summary>
    internal static class Placeholder
    {
    }
}
