// Stands in for the Android device/OS (Mono.Android): fixed text that may carry styles. It is not the real thing.
namespace Android.Text
{
    /// <summary>
    /// Text that cannot change; no styles are kept here.
    /// </summary>
    public sealed class SpannedString : Java.Lang.Object, ISpanned
    {
        readonly string text;

        public SpannedString(string text)
        {
            this.text = text;
        }

        public override string ToString() => text;
    }
}
