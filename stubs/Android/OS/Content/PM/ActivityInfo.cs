// Stands in for the Android device/OS (Mono.Android): an installed activity. It is not the real thing.
namespace Android.Content.PM
{
    /// <summary>
    /// An activity of an installed app: its package and class name.
    /// </summary>
    public class ActivityInfo : Java.Lang.Object
    {
        internal ActivityInfo(string packageName, string name)
        {
            PackageName = packageName;
            Name = name;
        }

        public string PackageName { get; }

        public string Name { get; }
    }
}
