// Stands in for the Android device/OS (Mono.Android): ways of blending colours. It is not the real thing.
namespace Android.Graphics
{
    public class PorterDuff : Java.Lang.Object
    {
        PorterDuff()
        {
        }

        /// <summary>
        /// How a colour is blended over what is drawn; Multiply tints it.
        /// </summary>
        public sealed class Mode : Java.Lang.Object
        {
            readonly string name;

            Mode(string name)
            {
                this.name = name;
            }

            public static Mode Multiply { get; } = new Mode("MULTIPLY");

            public override string ToString() => name;
        }
    }
}
