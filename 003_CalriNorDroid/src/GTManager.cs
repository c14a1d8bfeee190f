using Android.App;
using Android.Util;
using CalriNor.AppSpecificClass;
using CalriNor.Common;

[assembly: Xamarin.Forms.Dependency(typeof(GTManager))]
namespace CalriNor.AppSpecificClass
{
    /// <summary>
    /// Android analytics: each page shown and each event is written to the device log under the tag "GTManager".
    /// </summary>
    public class GTManager : IGTManager
    {
        const string Tag = "GTManager";
        static GTManager instance;

        public static GTManager GetGASInstance()
        {
            if (instance == null)
                instance = new GTManager();
            return instance;
        }

        /// <summary>
        /// Starts tracking for the activity with the Android tracking id from the server settings.
        /// </summary>
        public void Initialize_NativeGAS(Activity activity)
        {
            Log.Info(Tag, "Tracking started for " + activity.GetType().Name + " with id " + ServerAPIConfig.GTMTrackingId_Android);
        }

        public void Track_App_Page(string pageName)
        {
            Log.Info(Tag, "Page: " + pageName);
        }

        public void Track_App_Event(string category, string action)
        {
            Log.Info(Tag, "Event: " + category + ", " + action);
        }
    }
}
