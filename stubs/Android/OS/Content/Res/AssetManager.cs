// Stands in for the Android device/OS (Mono.Android): the files an app ships in its assets folder. It is not the real
// thing.
using System.IO;

namespace Android.Content.Res
{
    /// <summary>
    /// The app's asset files. The app here ships none, so every file is missing.
    /// </summary>
    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Device = new AssetManager();

        AssetManager()
        {
        }

        public Stream Open(string fileName) => throw new FileNotFoundException(fileName);
    }
}
