// Stands in for the Android device/OS (Mono.Android): an object that can be sent to another app. It is not the real
// thing.
using Android.Runtime;

namespace Android.Content
{
    /// <summary>
    /// An object that can travel inside an intent to another app.
    /// </summary>
    public interface IParcelable : IJavaObject
    {
    }
}
