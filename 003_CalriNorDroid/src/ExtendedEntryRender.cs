/*
 * Renders ExtendedEntry with a GradientDrawable background, a hint colour and an image beside the
 * text. It picks one of three looks by comparing Placeholder with two fixed strings; any other
 * placeholder gets the dark rounded default. This setup runs only when the element is attached,
 * and later property changes only reload the font from the fonts assets folder when FontFamily
 * changes. Every exception is swallowed, so a failure part way leaves the earlier styling in
 * place.
 */
using System;
using System.ComponentModel;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Views;
using Android.Widget;
using CalriNor.Controls;
using CalriNor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(ExtendedEntry), typeof(ExtendedEntryRender))]
namespace CalriNor.Droid
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class ExtendedEntryRender : EntryRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            try
            {
                base.OnElementChanged(e);
                var view = e.NewElement as ExtendedEntry;
                if (Control != null)
                {
                    GradientDrawable gd = new GradientDrawable();

                    // Placeholder text selects the styling here, so editing that text in shared
                    // code changes which look the entry gets.
                    if (((Entry)view).Placeholder == "खोजो समाचार, फोटो ओर वीडियो")
                    {
                        gd.SetColor((int)Color.White);
                        Control.SetHintTextColor(Color.Rgb(132, 132, 132));
                        // Corner radius is in pixels and applies to the first and the default
                        // looks; the "Email Address" look keeps square corners.
                        gd.SetCornerRadius(50);
                    }
                    else if (((Entry)view).Placeholder == "Email Address")
                    {
                        gd.SetColor((int)Color.ParseColor("#1c3c61"));
                        Control.SetHintTextColor(Color.White);
                    }
                    else
                    {
                        gd.SetColor((int)Color.Rgb(62, 62, 62));
                        Control.SetHintTextColor(Color.Rgb(176, 176, 176));
                        gd.SetCornerRadius(50);
                    }
                    Control.SetBackgroundDrawable(gd);

                    // For the email entry with a BorderColor set, this drawable resource replaces
                    // the gradient set just above.
                    if (((ExtendedEntry)view).BorderColor != null && ((Entry)view).Placeholder == "Email Address")
                    {
                        Control.SetBackgroundResource(Resource.Drawable.rounded_email);
                    }
                    // A null or whitespace ImagePath leaves img unchanged; otherwise the trimmed
                    // path names the drawable to look up.
                    string img = "";
                    if (((ExtendedEntry)view).ImagePath != null && ((ExtendedEntry)view).ImagePath.Trim() != "")
                    {
                        img = ((ExtendedEntry)view).ImagePath.Trim();
                    }
                    var leftImg = ResourceManager.GetDrawable(Resources, img);
                    // The email entry puts the image at the end of the text, with 10 pixels of
                    // side padding and 5 pixels top and bottom. Every other entry puts the image
                    // at the start, with 15 pixels before it.
                    if (((Entry)view).Placeholder == "Email Address")
                    {
                        Rect bounds = new Rect(0, 0, 15, 15);
                        leftImg.Bounds.Set(bounds);
                        Control.SetCompoundDrawablesWithIntrinsicBounds(null, null, leftImg, null);
                        Control.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
                        Control.SetPaddingRelative(10, 5, 10, 5);

                    }
                    else
                    {
                        Rect bounds = new Rect(40, 0, 40, 00);
                        leftImg.Bounds.Set(bounds);
                        Control.SetCompoundDrawablesWithIntrinsicBounds(leftImg, null, null, null);
                        Control.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
                        Control.SetPaddingRelative(15, 0, 0, 0);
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

                // Only FontFamily changes reload the typeface. The name gets ".ttf" appended when
                // it is missing, so "Body" loads "fonts/Body.ttf". Bold selects the bold style and
                // any other attribute selects Normal.
                if (e.PropertyName == Entry.FontFamilyProperty.PropertyName)
                {
                    var extendedEntry = (ExtendedEntry)sender;
                    var fontFamily = ((Entry)extendedEntry).FontFamily;
                    if (!string.IsNullOrEmpty(fontFamily))
                    {
                        if (!fontFamily.Contains(".ttf"))
                        {
                            fontFamily += ".ttf";
                        }
                        Typeface _fonts = Typeface.CreateFromAsset(Context.Assets, "fonts/" + fontFamily);
                        if (e != null)
                        {
                            if (((Entry)extendedEntry).FontAttributes == FontAttributes.Bold)
                            {
                                Control.SetTypeface(_fonts, TypefaceStyle.Bold);
                            }
                            else
                            {
                                Control.SetTypeface(_fonts, TypefaceStyle.Normal);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
