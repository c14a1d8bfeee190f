// Stands in for the Android support library (Android.Support.V7.App), which the app imports but does not use. It is
// not the real thing.
namespace Android.Support.V7.App
{
    /// <summary>
    /// Placeholder so that the namespace exists.
    /// </summary>
    internal static class Placeholder
    {
    }
}
