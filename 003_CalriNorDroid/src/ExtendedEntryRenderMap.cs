/*
 * Renders ExtendedEntryMap with a transparent background and a font loaded from the fonts assets
 * folder. OnElementChanged feeds a synthetic FontFamily change into OnElementPropertyChanged, so
 * the same code applies the font when the element is first attached and again whenever FontFamily
 * changes later. Exceptions in the font code are swallowed.
 */
using System;
using System.ComponentModel;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CalriNor.Controls;
using CalriNor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(ExtendedEntryMap), typeof(ExtendedEntryRenderMap))]
namespace CalriNor.Droid
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class ExtendedEntryRenderMap : EntryRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (Control != null)
            {
                Control.SetBackgroundColor(Color.Transparent);
                if (e.NewElement != null)
                {
                    // The new element is passed as the sender because the handler casts the
                    // sender, not Element. The base renderer also receives this synthetic change.
                    OnElementPropertyChanged(e.NewElement, new PropertyChangedEventArgs(Entry.FontFamilyProperty.PropertyName));
                }
            }
        }
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                base.OnElementPropertyChanged(sender, e);

                if (e.PropertyName == Entry.FontFamilyProperty.PropertyName)
                {
                    // The sender is cast to ExtendedEntry; if that cast fails, it throws, the
                    // exception is swallowed, and no font is applied.
                    var extendedEntry = (ExtendedEntry)sender;
                    var fontFamily = ((Entry)extendedEntry).FontFamily;
                    if (!string.IsNullOrEmpty(fontFamily))
                    {
                        // "Heading" becomes "fonts/Heading.ttf"; Bold picks the bold style and
                        // anything else picks Normal.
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
