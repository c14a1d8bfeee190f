using Xamarin.Forms;

namespace CalriNor.Controls
{
    /// <summary>
    /// An entry whose renderer draws a rounded border and an icon from ImagePath.
    /// </summary>
    public class ExtendedEntry : Entry
    {
        public Color? BorderColor { get; set; }
        public string ImagePath { get; set; }
    }

    public class ExtendedEntryMap : ExtendedEntry
    {
    }
}
