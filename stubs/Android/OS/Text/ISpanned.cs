// Stands in for the Android device/OS (Mono.Android): text that may carry styles. It is not the real thing.
namespace Android.Text
{
    /// <summary>
    /// Text with style spans.
    /// </summary>
    public interface ISpanned : Java.Lang.ICharSequence
    {
    }
}
