// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
using System;
using System.Linq;
using System.Reflection;
using Android.Content.Res;
using Android.Graphics.Drawables;
using AColor = Android.Graphics.Color;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Finds the app's drawables by name in its Resource.Drawable class.
    /// </summary>
    public static class ResourceManager
    {
        static Type s_drawableClass;

        internal static void Init(Assembly assembly)
        {
            s_drawableClass = assembly.GetTypes().FirstOrDefault(t => t.Name == "Drawable" && t.DeclaringType?.Name == "Resource");
        }

        /// <summary>
        /// The drawable of that name, or null when the app has none; one whose file is missing is a blank
        /// placeholder.
        /// </summary>
        [Obsolete("GetDrawable(this Resources, string) is obsolete as of version 2.5. Please use GetDrawable(this Context, string) instead.")]
        public static Drawable GetDrawable(this Resources resource, string name)
        {
            string title = System.IO.Path.GetFileNameWithoutExtension(name ?? "");
            var field = s_drawableClass?.GetField(title, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            int id = field == null ? 0 : (int)field.GetValue(null);
            if (id == 0)
                return null;
            try
            {
                return resource.GetDrawable(id);
            }
            catch (Resources.NotFoundException)
            {
                return new ColorDrawable(AColor.Transparent);
            }
        }
    }
}
