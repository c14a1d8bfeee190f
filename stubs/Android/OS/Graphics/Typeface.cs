// Stands in for the Android device/OS (Mono.Android): a font. It is not the real thing.
using System.IO;
using Android.Content.Res;
using Android.Util;

namespace Android.Graphics
{
    /// <summary>
    /// A font loaded from the app's assets.
    /// </summary>
    public class Typeface : Java.Lang.Object
    {
        Typeface()
        {
        }

        /// <summary>
        /// The font in that asset file; a missing file throws, as on a device.
        /// </summary>
        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            try {
                mgr.Open(path).Dispose();
            } catch (FileNotFoundException) {
                throw new AndroidRuntimeException("Font asset not found " + path);
            }
            return new Typeface();
        }
    }
}
