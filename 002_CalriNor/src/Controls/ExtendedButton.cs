using Xamarin.Forms;

namespace CalriNor.Controls
{
    /// <summary>
    /// A button whose renderer applies its font file; ButtonAutoSize "1" sizes it to its text.
    /// </summary>
    public class ExtendedButton : Button
    {
        public static readonly BindableProperty ButtonAutoSizeProperty = BindableProperty.Create(nameof(ButtonAutoSize), typeof(string), typeof(ExtendedButton));

        public string ButtonAutoSize { get => (string)GetValue(ButtonAutoSizeProperty); set => SetValue(ButtonAutoSizeProperty, value); }
    }
}
