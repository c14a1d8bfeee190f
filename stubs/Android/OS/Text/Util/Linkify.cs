// Stands in for the Android device/OS (Mono.Android): the Android.Text.Util namespace, which the app imports but
// does not use. It is not the real thing.
namespace Android.Text.Util
{
    /// <summary>
    /// Placeholder so that the namespace exists.
    /// </summary>
    internal static class Linkify
    {
    }
}
