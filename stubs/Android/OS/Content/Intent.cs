// Stands in for the Android device/OS (Mono.Android): a request to start an activity or service, of this app or
// another. It is not the real thing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Content
{
    /// <summary>
    /// What to start: an action on a data URI or a MIME type, or a named component, with extras.
    /// </summary>
    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraInitialIntents = "android.intent.extra.INITIAL_INTENTS";

        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        /// <summary>
        /// An explicit intent for one of the app's own activities or services.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
            Component = new ComponentName(type.Assembly.GetName().Name.ToLowerInvariant(), type.FullName);
        }

        public string Action { get; private set; }

        public Android.Net.Uri Data { get; private set; }

        public string Type { get; private set; }

        public ActivityFlags Flags { get; private set; }

        public string Package { get; private set; }

        public ComponentName Component { get; private set; }

        /// <summary>
        /// The app's own class an explicit intent names.
        /// </summary>
        internal Type ComponentType { get; }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        /// <summary>
        /// Sets the data URI and, as on a device, clears the type.
        /// </summary>
        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            Type = null;
            return this;
        }

        /// <summary>
        /// Sets the MIME type and, as on a device, clears the data URI.
        /// </summary>
        public Intent SetType(string type)
        {
            Type = type;
            Data = null;
            return this;
        }

        /// <summary>
        /// Replaces all the flags.
        /// </summary>
        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetPackage(string packageName)
        {
            Package = packageName;
            return this;
        }

        public Intent SetComponent(ComponentName component)
        {
            Component = component;
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);

        public Intent PutExtra(string name, IParcelable[] value) => Put(name, value);

        Intent Put(string name, object value)
        {
            extras[name] = value;
            return this;
        }

        /// <summary>
        /// A chooser that lets the user pick the app for target, titled title.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title)
        {
            return new Intent(ActionChooser).Put(ExtraIntent, target).Put(ExtraTitle, title);
        }

        /// <summary>
        /// For example "Intent { act=android.intent.action.VIEW dat=market://details flg=0x10000000 }"; extras are
        /// listed with their values, intents inside them in full.
        /// </summary>
        public override string ToString()
        {
            var parts = new List<string>();
            if (Action != null)
                parts.Add("act=" + Action);
            if (Data != null)
                parts.Add("dat=" + Data);
            if (Type != null)
                parts.Add("typ=" + Type);
            if (Flags != 0)
                parts.Add("flg=0x" + ((int)Flags).ToString("x"));
            if (Package != null)
                parts.Add("pkg=" + Package);
            if (Component != null)
                parts.Add("cmp=" + Component);
            if (extras.Count > 0)
                parts.Add("extras={" + string.Join(", ", extras.Select(e => e.Key + "=" + Show(e.Value))) + "}");
            return "Intent { " + string.Join(" ", parts) + " }";
        }

        static string Show(object value) => value is IParcelable[] array ? "[" + string.Join(", ", array.Select(p => p?.ToString())) + "]" : value?.ToString();
    }
}
