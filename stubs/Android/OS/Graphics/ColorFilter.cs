// Stands in for the Android device/OS (Mono.Android): a filter on the colours a drawable draws. It is not the real
// thing.
namespace Android.Graphics
{
    public class ColorFilter : Java.Lang.Object
    {
    }
}
