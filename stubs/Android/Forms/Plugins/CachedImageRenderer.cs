// Stands in for the Xamarin.Forms Android platform part of the FFImageLoading.Forms package
// (FFImageLoading.Forms.Droid); it is not the real thing.
namespace FFImageLoading.Forms.Droid
{
    /// <summary>
    /// The renderer of CachedImage. The device has no image decoder, so cached images stay blank placeholders
    /// drawn by the platform's default renderer.
    /// </summary>
    public class CachedImageRenderer
    {
        /// <summary>
        /// Called at start-up so that the linker keeps the renderer; there is no linker here, so it has
        /// nothing to do.
        /// </summary>
        public static void Init()
        {
        }
    }
}
