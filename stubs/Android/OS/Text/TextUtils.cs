// Stands in for the Android device/OS (Mono.Android): text helpers. It is not the real thing.
namespace Android.Text
{
    public class TextUtils : Java.Lang.Object
    {
        TextUtils()
        {
        }

        /// <summary>
        /// Where text that does not fit is cut and an ellipsis put.
        /// </summary>
        public sealed class TruncateAt : Java.Lang.Object
        {
            readonly string name;

            TruncateAt(string name)
            {
                this.name = name;
            }

            public static TruncateAt End { get; } = new TruncateAt("END");

            public override string ToString() => name;
        }
    }
}
