// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.Dependency(typeof(ResourcesProvider))]

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The system resources every Application starts from: the Device.Styles label styles at Android's sizes.
    /// </summary>
    internal class ResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary
            {
                { Device.Styles.TitleStyleKey, LabelStyle(24) },
                { Device.Styles.SubtitleStyleKey, LabelStyle(16) },
                { Device.Styles.BodyStyleKey, LabelStyle(16) },
                { Device.Styles.CaptionStyleKey, LabelStyle(12) },
                { Device.Styles.ListItemTextStyleKey, LabelStyle(16) },
                { Device.Styles.ListItemDetailTextStyleKey, LabelStyle(14) }
            };
        }

        static Style LabelStyle(double fontSize)
        {
            var style = new Style(typeof(Label));
            style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = fontSize });
            return style;
        }
    }
}
