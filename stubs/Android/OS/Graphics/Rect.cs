// Stands in for the Android device/OS (Mono.Android): a rectangle in whole pixels. It is not the real thing.
namespace Android.Graphics
{
    /// <summary>
    /// A rectangle given by its left, top, right and bottom edges.
    /// </summary>
    public sealed class Rect : Java.Lang.Object
    {
        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }

        /// <summary>
        /// Copies the edges of src.
        /// </summary>
        public void Set(Rect src)
        {
            Left = src.Left;
            Top = src.Top;
            Right = src.Right;
            Bottom = src.Bottom;
        }

        public override string ToString() => "Rect(" + Left + ", " + Top + " - " + Right + ", " + Bottom + ")";
    }
}
