// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
using System;
using System.Linq;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The size a native view asks for, in device-independent units: text wraps at the width constraint with an
    /// average glyph width; missing images have no size.
    /// </summary>
    internal static class NativeSize
    {
        const double GlyphWidth = 0.55;
        const double LineHeight = 1.2;

        /// <summary>
        /// Sizes are estimated here from font size and text length; the real renderers ask Android
        /// to measure the native view, so real sizes differ.
        /// </summary>
        public static SizeRequest Measure(VisualElement view, double widthConstraint, double heightConstraint)
        {
            switch (view)
            {
                case Label label:
                    return new SizeRequest(Text(label.FormattedText?.ToString() ?? label.Text, label.FontSize, widthConstraint, label.MaxLines));
                case Button button:
                    var caption = Text(button.Text, button.FontSize, widthConstraint - 32, 1);
                    return new SizeRequest(new Size(Math.Max(88, caption.Width + 32), Math.Max(48, caption.Height + 28)));
                case Entry entry:
                    return new SizeRequest(new Size(Width(widthConstraint, 200), entry.FontSize * LineHeight + 26));
                case Editor editor:
                    var text = Text(editor.Text, editor.FontSize, widthConstraint, -1);
                    return new SizeRequest(new Size(Width(widthConstraint, 200), Math.Max(text.Height, editor.FontSize * LineHeight) + 26));
                case SearchBar searchBar:
                    return new SizeRequest(new Size(Width(widthConstraint, 200), 48));
                case Image _:
                case ImageButton _:
                    return new SizeRequest(new Size(0, 0));
                case ProgressBar _:
                    return new SizeRequest(new Size(Width(widthConstraint, 100), 4));
                default:
                    return new SizeRequest(new Size(Math.Min(48, widthConstraint), Math.Min(48, heightConstraint)));
            }
        }

        static double Width(double constraint, double fallback) => double.IsInfinity(constraint) ? fallback : constraint;

        static Size Text(string text, double fontSize, double widthConstraint, int maxLines)
        {
            double glyph = fontSize * GlyphWidth;
            string[] paragraphs = (text ?? "").Split('\n');
            double longest = paragraphs.Max(p => p.Length) * glyph;
            // Wrapping counts characters against the width rather than breaking at words as
            // Android's text layout does.
            int lines = double.IsInfinity(widthConstraint) || widthConstraint <= 0
                ? paragraphs.Length
                : paragraphs.Sum(p => Math.Max(1, (int)Math.Ceiling(p.Length * glyph / widthConstraint)));
            if (maxLines > 0)
                lines = Math.Min(lines, maxLines);
            return new Size(Math.Min(longest, double.IsInfinity(widthConstraint) ? longest : Math.Max(0, widthConstraint)), lines * fontSize * LineHeight);
        }
    }
}
