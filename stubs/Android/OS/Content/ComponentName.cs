// Stands in for the Android device/OS (Mono.Android): the name of an app's activity or service. It is not the real
// thing.
namespace Android.Content
{
    /// <summary>
    /// An activity or service: the package it is in and its class name.
    /// </summary>
    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls)
        {
            PackageName = pkg;
            ClassName = cls;
        }

        public string PackageName { get; }

        public string ClassName { get; }

        public override string ToString() => PackageName + "/" + ClassName;
    }
}
