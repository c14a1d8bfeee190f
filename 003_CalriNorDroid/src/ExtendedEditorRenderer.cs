/*
 * Renders ExtendedEditor with a native hint and a text colour taken from the element. On focus
 * changes it fakes a placeholder by swapping the placeholder text in and out of the editor's own
 * text, shown at half opacity. Exceptions in both handlers are swallowed.
 */
using System;
using System.ComponentModel;
using Android.Graphics;
using Android.Widget;
using CalriNor.Controls;
using CalriNor.Droid;
using Color = Android.Graphics.Color;

[assembly: Xamarin.Forms.ExportRenderer(typeof(ExtendedEditor), typeof(ExtendedEditorRenderer))]
namespace CalriNor.Droid
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class ExtendedEditorRenderer : Xamarin.Forms.Platform.Android.EditorRenderer
    {
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Editor> e)
        {
            try
            {
                base.OnElementChanged(e);

                EditText native = (EditText)Control;

                if (e.NewElement != null)
                {
                    var customEditor = e.NewElement as ExtendedEditor;
                    if (customEditor.PlaceholderText != null)
                    {
                        Control.Hint = customEditor.PlaceholderText;
                    }                
                    if (customEditor.TextForeColor != null)
                    {
                        // TextForeColor goes through Android's Color.ParseColor, so it must be in
                        // a form such as "#RRGGBB"; a value that cannot be parsed throws and ends
                        // the setup here.
                        native.SetTextColor(Color.ParseColor(customEditor.TextForeColor));
                    }
                }

            }
            catch
            {
            }
        }
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                base.OnElementPropertyChanged(sender, e);
                var extendedEditor = Element as ExtendedEditor;
                // Runs on both gaining and losing focus. The comparison is trimmed and
                // case-insensitive: text "Notes " against placeholder "notes" clears the editor,
                // and blank text is replaced by the placeholder and dimmed. A null PlaceholderText
                // throws, and nothing changes.
                if (e.PropertyName == "IsFocused")
                {
                    if (Control.Text.Trim().ToLower() == extendedEditor.PlaceholderText.Trim().ToLower())
                    {
                        Control.Text = "";
                        extendedEditor.Opacity = 1;
                    }
                    else if (string.IsNullOrWhiteSpace(Control.Text))
                    {
                        Control.Text = extendedEditor.PlaceholderText;
                        extendedEditor.Opacity = 0.5;
                    }
                }
            }
            catch
            {
            }
        }
    }
}
