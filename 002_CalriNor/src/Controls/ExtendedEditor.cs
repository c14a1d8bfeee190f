using Xamarin.Forms;

namespace CalriNor.Controls
{
    /// <summary>
    /// An editor whose renderer shows PlaceholderText as a hint and colours its text with TextForeColor.
    /// </summary>
    public class ExtendedEditor : Editor
    {
        public string PlaceholderText { get; set; }
        public string TextForeColor { get; set; }
    }
}
