// Stands in for the Android device/OS (Mono.Android): how a parent constrains a child's size. It is not the real
// thing.
namespace Android.Views
{
    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 0x40000000,
        AtMost = unchecked((int)0x80000000),
    }
}
