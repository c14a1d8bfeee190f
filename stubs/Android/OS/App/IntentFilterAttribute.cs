// Stands in for the Android device/OS (Mono.Android): the intents an activity takes from other apps, as the manifest
// lists them. It is not the real thing.
using System;

namespace Android.App
{
    /// <summary>
    /// The actions, categories and links an activity takes from other apps.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }

        public bool AutoVerify { get; set; }

        public string[] Categories { get; set; }

        public string DataScheme { get; set; }

        public string DataHost { get; set; }

        public string DataPathPrefix { get; set; }
    }
}
