// Stands in for the Xamarin.Forms Android platform part of the Refractored.XamForms.PullToRefresh package
// (Refractored.XamForms.PullToRefresh.Droid); it is not the real thing.
namespace Refractored.XamForms.PullToRefresh.Droid
{
    /// <summary>
    /// The renderer of PullToRefreshLayout; the layout's content is drawn by the platform's default renderer.
    /// </summary>
    public class PullToRefreshLayoutRenderer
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
