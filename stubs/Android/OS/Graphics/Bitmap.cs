// Stands in for the Android device/OS (Mono.Android): an image in memory. It is not the real thing.
namespace Android.Graphics
{
    /// <summary>
    /// An image's pixels; this device decodes no image files, so it makes none itself.
    /// </summary>
    public sealed class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }

        public bool IsRecycled { get; private set; }

        /// <summary>
        /// Frees the pixels at once.
        /// </summary>
        public void Recycle()
        {
            IsRecycled = true;
        }
    }
}
