/*
 * Shows a Label's text as parsed HTML by handing the output of Html.FromHtml to the native
 * TextView. This happens once when the element is attached and again on every Text change; null
 * text becomes an empty string.
 */
using Android.Text;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace CalriNor.Droid
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class ExtendedHtmlLabelRenderer : LabelRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                Control.SetText(Html.FromHtml(Element.Text ?? string.Empty), TextView.BufferType.Spannable);
            }
        }
        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Runs after the base handler has set the plain text, so the HTML version replaces it.
            if (e.PropertyName == Label.TextProperty.PropertyName)
            {
                if (Control != null)
                {
                    Control.SetText(Html.FromHtml(Element.Text ?? string.Empty), TextView.BufferType.Spannable);
                }
            }
        }
    }
}
