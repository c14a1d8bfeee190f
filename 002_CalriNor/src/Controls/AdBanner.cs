using Xamarin.Forms;

namespace CalriNor.Controls
{
    /// <summary>
    /// A banner ad of the given unit; the platform fills it, and ParentControl is the row that holds it.
    /// </summary>
    public class AdBanner : View
    {
        public enum Sizes { Standardbanner, MediumRectangle, LargeBanner }

        public Sizes Size { get; set; }
        public string unitId { get; set; }
        public StackLayout ParentControl { get; set; }
    }
}
