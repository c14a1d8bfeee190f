/*
 * Renders ExtendedButton with mixed-case text and side padding, and loads its font from the app's
 * fonts assets folder. Font work runs on the first property change seen from an element, and
 * afterwards only when FontFamily changes; _xamFormsSender tracks which element was seen. Any
 * exception there is swallowed and leaves the button as it was.
 */
using System;
using System.ComponentModel;
using Android.Graphics;
using Android.Widget;
using CalriNor.Controls;
using CalriNor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Button = Xamarin.Forms.Button;

[assembly: ExportRenderer(typeof(ExtendedButton), typeof(ExtendedButtonRender))]
namespace CalriNor.Droid
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class ExtendedButtonRender : ButtonRenderer
    {
        /// <summary>
        /// Last element whose property change was handled; a different sender triggers a full font
        /// pass.
        /// </summary>
        object _xamFormsSender;

        public ExtendedButtonRender()
        {
            _xamFormsSender = null;
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);
            var button = Control;
            // Android padding is in pixels: 15 left and right, none at top and bottom.
            button.SetPadding(15, 0, 15, 0);
            button.SetAllCaps(false); 
        }
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                base.OnElementPropertyChanged(sender, e);
                if (_xamFormsSender != sender || e.PropertyName == Label.FontFamilyProperty.PropertyName)
                {
                    var extendedButton = (ExtendedButton)sender;
                    var fontFamily = ((Button)extendedButton).FontFamily;
                    if (!string.IsNullOrEmpty(fontFamily))
                    {
                        // A name without the extension gets one, so "Title" loads
                        // "fonts/Title.ttf"; a name that already contains ".ttf" is used as given.
                        if (!fontFamily.Contains(".ttf"))
                        {
                            fontFamily += ".ttf";
                        }

                        var fonts = Typeface.CreateFromAsset(Context.Assets, "fonts/" + fontFamily);

                        var btnText = Control;
                        if (btnText != null)
                        {
                            // Bold maps to the bold style; every other FontAttributes value,
                            // including Italic, uses Normal.
                            if (((Button) extendedButton).FontAttributes == FontAttributes.Bold)
                            {
                                btnText.SetTypeface(fonts, TypefaceStyle.Bold);
                            }
                            else
                            {
                                btnText.SetTypeface(fonts, TypefaceStyle.Normal);
                            }
                            btnText.Ellipsize = Android.Text.TextUtils.TruncateAt.End;                    
                            // Only the exact string "1" turns on auto size. It drops the minimum
                            // width to zero so the button can shrink to its text.
                            if (extendedButton.ButtonAutoSize != null && extendedButton.ButtonAutoSize == "1")
                            {
                                btnText.SetMinimumWidth(0);
                                btnText.SetMinWidth(0);
                                btnText.Layout(0, 0, 0, 0);
                            }
                        }
                    }
                    _xamFormsSender = sender;
                }
            }
            catch
            {
            }
        }
    }
}
