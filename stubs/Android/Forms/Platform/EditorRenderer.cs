// Stands in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android.dll); it is not the real thing.
using System;
using System.ComponentModel;
using Android.Content;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Shows an Editor in a text field: its text and placeholder.
    /// </summary>
    public class EditorRenderer : ViewRenderer<Editor, FormsEditText>
    {
        public EditorRenderer(Context context) : base(context)
        {
        }

        [Obsolete("This constructor is obsolete as of version 2.5. Please use EditorRenderer(Context) instead.")]
        public EditorRenderer()
        {
        }

        internal override bool Focusable => true;

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null)
                return;
            // Only the text and placeholder are set here; the real renderer also sets font, colors
            // and keyboard, and copies typed text back to the Editor.
            if (Control == null)
                SetNativeControl(new FormsEditText(Context));
            Control.Text = Element.Text;
            Control.Hint = Element.Placeholder;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == Editor.TextProperty.PropertyName && Control.Text != Element.Text)
                Control.Text = Element.Text;
            else if (e.PropertyName == Editor.PlaceholderProperty.PropertyName)
                Control.Hint = Element.Placeholder;
        }
    }
}
