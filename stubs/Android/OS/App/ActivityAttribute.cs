// Stands in for the Android device/OS (Mono.Android): an activity's entry in the app's manifest. It is not the real
// thing.
using System;
using Android.Content.PM;

namespace Android.App
{
    /// <summary>
    /// Declares an activity to the device: its label, icon and theme, whether it is the launcher's entry, whether it
    /// stays on the stack once left (NoHistory), its orientation and the configuration changes it handles itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }

        public bool MainLauncher { get; set; }

        public bool NoHistory { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; } = ScreenOrientation.Unspecified;

        public ConfigChanges ConfigurationChanges { get; set; }
    }
}
