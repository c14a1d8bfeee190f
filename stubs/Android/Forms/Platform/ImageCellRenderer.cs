// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The row of an image cell: its text and detail; a missing image leaves no mark.
    /// </summary>
    public class ImageCellRenderer : CellRenderer
    {
    }
}
