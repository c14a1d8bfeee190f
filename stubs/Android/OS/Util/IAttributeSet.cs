// Stands in for the Android device/OS (Mono.Android): the attributes of a view inflated from a layout file. It is not
// the real thing.
using Android.Runtime;

namespace Android.Util
{
    /// <summary>
    /// The XML attributes a view was declared with in a layout file.
    /// </summary>
    public interface IAttributeSet : IJavaObject
    {
    }
}
