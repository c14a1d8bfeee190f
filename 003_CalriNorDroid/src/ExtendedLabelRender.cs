/*
 * Renders ExtendedLabel with a line count, a font from the fonts assets folder, and line and
 * letter spacing. The line count is fixed at attachment. Everything else runs on the first
 * property change seen from an element, and later only on FontFamily changes, tracked through
 * _xamFormsSender. Exceptions are swallowed.
 */
using System;
using System.ComponentModel;
using Android.Graphics;
using Android.Text;
using Android.Text.Util;
using Android.Views;
using Android.Widget;
using CalriNor.Controls;
using CalriNor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Label = Xamarin.Forms.Label;

[assembly: ExportRenderer(typeof(ExtendedLabel), typeof(ExtendedLabelRender))]
namespace CalriNor.Droid
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class ExtendedLabelRender : LabelRenderer
    {
        /// <summary>
        /// Last element whose property change was handled; a new sender triggers a full pass.
        /// </summary>
        object _xamFormsSender;
        public ExtendedLabelRender()
        {
            _xamFormsSender = null;
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            try
            {
                base.OnElementChanged(e);

                if (Control != null)
                {
                    var control = (ExtendedLabel)Element;
                    // A value of Lines of 2 or more fixes the height to exactly that many lines; 0
                    // or 1 leaves the default.
                    if (control.Lines > 1)
                    {
                        Control.SetLines(control.Lines);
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
                if (_xamFormsSender != sender || e.PropertyName == Label.FontFamilyProperty.PropertyName)
                {
                    var extendedLabel = (ExtendedLabel)sender;

                    var fontFamily = ((ExtendedLabel)sender).FontFamily;
                    if (!string.IsNullOrEmpty(fontFamily) && Control != null)
                    {
                        if (!fontFamily.Contains(".ttf"))
                        {
                            fontFamily += ".ttf";
                        }
                        // A separate try, so a missing font asset still lets the line and spacing
                        // settings below run.
                        try
                        {
                            var fonts = Typeface.CreateFromAsset(Context.Assets, "fonts/" + fontFamily);

                            if (((Label) extendedLabel).FontAttributes == FontAttributes.Bold)
                            {
                                Control.SetTypeface(fonts, TypefaceStyle.Bold);
                            }
                            else
                            {
                                Control.SetTypeface(fonts, TypefaceStyle.Normal);
                            }
                        }
                        catch
                        {
                        }
                    }
                    // Above two lines, the label instead grows from 1 up to Lines lines and ends
                    // in an ellipsis. For example, Lines = 3 gives exactly 3 lines at attachment,
                    // then 1 to 3 lines with an ellipsis after the first pass.
                    if (extendedLabel != null && extendedLabel.Lines > 2)
                    {
                        Control.SetMaxLines(extendedLabel.Lines);
                        Control.SetMinLines(1);
                        Control.Ellipsize = Android.Text.TextUtils.TruncateAt.End;
                    }
                    if (extendedLabel.LineHeight > 1)
                    {
                        // Any LineHeight above 1 adds one pixel between lines with a multiplier of
                        // 1; the LineHeight value itself is not used.
                        Control.SetLineSpacing(1, 1);
                    }
                    if(extendedLabel.LetterSpacing)
                    {
                        // LetterSpacing is a flag; when it is set, the spacing is 0.1 em.
                        Control.LetterSpacing = 0.1f;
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
