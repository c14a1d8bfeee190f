/*
 * Renders ExtendedSearchEntry as a single-line field with a GradientDrawable background and a font
 * from the fonts assets folder, all set once when the element is attached. The placeholder "Find
 * news, photos and more" selects the search look: a dark background, a lighter hint, and a Search
 * key that raises Completed and hides the keyboard. Any other placeholder gets a white background.
 * Later property changes only reach the base renderer.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using CalriNor;
using CalriNor.Controls;
using CalriNor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(ExtendedSearchEntry), typeof(ExtendedSearchEntryRender))]
namespace CalriNor.Droid
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class ExtendedSearchEntryRender : EntryRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            try
            {
                base.OnElementChanged(e);
                var view = e.NewElement as ExtendedSearchEntry;
                GradientDrawable gd = new GradientDrawable();
                if (Control != null)
                {
                    var fontFamily = ((ExtendedSearchEntry)view).FontFamily;
                    Control.SetMaxLines(1);

                    if (((Entry)view).Placeholder == "Find news, photos and more")
                    {
                        gd.SetColor((int)Color.ParseColor("#172e45"));
                        Control.ImeOptions = ImeAction.Search;
                        // The handler raises Completed on the element, then posts the keyboard
                        // hiding to the UI thread's queue so it runs after the action event
                        // finishes.
                        Control.EditorAction += (object sender, TextView.EditorActionEventArgs args) => {
                            view.InvokeCompleted();
                            new Handler().Post(() => {
                                InputMethodManager imm = (InputMethodManager)Control.Context.GetSystemService(Context.InputMethodService);
                                imm.HideSoftInputFromWindow(Control.WindowToken, HideSoftInputFlags.None);
                            });
                        };
                        Control.SetHintTextColor(Color.ParseColor("#9298a0"));
                    }
                    else
                    {
                        gd.SetColor((int)Color.White);
                    }

                    if (!string.IsNullOrEmpty(fontFamily))
                    {
                        // "Title" loads "fonts/Title.ttf"; Bold gives the bold style and any other
                        // value gives Normal.
                        if (!fontFamily.Contains(".ttf"))
                        {
                            fontFamily += ".ttf";
                        }
                        Typeface _fonts = Typeface.CreateFromAsset(Context.Assets, "fonts/" + fontFamily);
                        if (e != null)
                        {
                            if (((Entry)view).FontAttributes == FontAttributes.Bold)
                            {
                                Control.SetTypeface(_fonts, TypefaceStyle.Bold);
                            }
                            else
                            {
                                Control.SetTypeface(_fonts, TypefaceStyle.Normal);
                            }
                        }
                    }
                    // Applied last, for both looks. Because it follows the font load, an exception
                    // there skips it and leaves the default background.
                    Control.SetBackgroundDrawable(gd);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Only forwards to the base renderer and swallows its exceptions; the font and background
        /// are not refreshed on changes.
        /// </summary>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                base.OnElementPropertyChanged(sender, e);

            }
            catch
            {
            }
        }
    }
}
