using Xamarin.Forms;

namespace CalriNor.Controls
{
    /// <summary>
    /// A label whose renderer applies its font file, a line limit with an ellipsis and letter spacing.
    /// </summary>
    public class ExtendedLabel : Label
    {
        public static readonly BindableProperty LinesProperty = BindableProperty.Create(nameof(Lines), typeof(int), typeof(ExtendedLabel), 0);
        public static readonly BindableProperty LetterSpacingProperty = BindableProperty.Create(nameof(LetterSpacing), typeof(bool), typeof(ExtendedLabel), false);

        /// <summary>Above two, the text wraps up to this many lines and ends with an ellipsis.</summary>
        public int Lines { get => (int)GetValue(LinesProperty); set => SetValue(LinesProperty, value); }
        /// <summary>Whether the letters are spaced out.</summary>
        public bool LetterSpacing { get => (bool)GetValue(LetterSpacingProperty); set => SetValue(LetterSpacingProperty, value); }
    }
}
