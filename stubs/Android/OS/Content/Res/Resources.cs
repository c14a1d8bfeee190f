// Stands in for the Android device/OS (Mono.Android): the system's and the app's resources. It is not the real thing.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace Android.Content.Res
{
    /// <summary>
    /// The screen's metrics and the drawables: the system's transparent colour and the app's drawables, named in its
    /// Resource.Drawable class and read from Resources/drawable/NAME.xml beside the app.
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Device = new Resources();

        Resources()
        {
        }

        /// <summary>
        /// 1080 x 1920 pixels at density 3 held upright; width and height swap while the screen is turned.
        /// </summary>
        public DisplayMetrics DisplayMetrics
        {
            get
            {
                bool turned = Display.Default.Rotation == SurfaceOrientation.Rotation90 || Display.Default.Rotation == SurfaceOrientation.Rotation270;
                return new DisplayMetrics { WidthPixels = turned ? 1920 : 1080, HeightPixels = turned ? 1080 : 1920, Density = 3 };
            }
        }

        /// <summary>
        /// The drawable of a resource id. A shape file gives a GradientDrawable with its solid colour and corner
        /// radius. An unknown id, or one whose file is missing, throws NotFoundException.
        /// </summary>
        public Drawable GetDrawable(int id)
        {
            if (id == Android.Resource.Color.Transparent)
                return new ColorDrawable(Color.Transparent);
            string name = DrawableName(id);
            string file = name == null ? null : System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "drawable", name + ".xml");
            if (file == null || !File.Exists(file))
                throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            XNamespace android = "http://schemas.android.com/apk/res/android";
            var root = XElement.Load(file);
            var drawable = new GradientDrawable();
            var color = root.Element("solid")?.Attribute(android + "color");
            if (color != null)
                drawable.SetColor(Color.ParseColor(color.Value));
            var radius = root.Element("corners")?.Attribute(android + "radius");
            if (radius != null)
                drawable.SetCornerRadius(Dimension(radius.Value));
            return drawable;
        }

        /// <summary>
        /// The name of the app's drawable with that id, from the Resource.Drawable class of a loaded assembly.
        /// </summary>
        static string DrawableName(int id)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)) {
                Type[] types;
                try {
                    types = assembly.GetTypes();
                } catch (ReflectionTypeLoadException e) {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (var type in types.Where(t => t.Name == "Drawable" && t.DeclaringType?.Name == "Resource"))
                    foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                        if (field.FieldType == typeof(int) && (int)field.GetValue(null) == id)
                            return field.Name;
            }
            return null;
        }

        /// <summary>
        /// A dimension in pixels: "8dp" or "8sp" is 24 at density 3, "8px" is 8.
        /// </summary>
        float Dimension(string value)
        {
            string number = value.TrimEnd('d', 'i', 'p', 's', 'x');
            float size = float.Parse(number, CultureInfo.InvariantCulture);
            return value.EndsWith("px") ? size : size * DisplayMetrics.Density;
        }

        /// <summary>
        /// The resource asked for does not exist.
        /// </summary>
        public class NotFoundException : AndroidRuntimeException
        {
            public NotFoundException(string name) : base(name)
            {
            }
        }
    }
}
