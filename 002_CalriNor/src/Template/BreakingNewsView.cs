/*
 * Shows a white, tappable block whose label holds the Title of a HomeModel and, when tapped, logs
 * a page view and opens a detail page chosen by the model's content_type_id. The label takes its
 * data from the BindingContext that is set on this view. The tap handler reads that context,
 * checks story_id, sends a tracking name through IGTManager and then pushes the matching page with
 * a prefix built from GASource. Exceptions while building the view or handling a tap are caught
 * and ignored.
 */
using System;
using Xamarin.Forms;
using CalriNor.Pages;
using CalriNor.Controls;
using CalriNor.ViewModel;
using CalriNor.Common;

namespace CalriNor.Template
{
    public class BreakingNewsView : ContentView
    {
        /// <summary>
        /// Set to empty in the constructor; the tap handler builds its tracking names from the
        /// model's GASource, not from this field.
        /// </summary>
        public string GAsource;
        public BreakingNewsView()
        {
            GAsource = string.Empty;
            // If anything here throws, the exception is swallowed and Content may never be
            // assigned, so the view shows nothing.
            try
            {
                // WordWrap together with Lines = 2 limits the title to two lines.
                // Device.OnPlatform takes iOS, Android and WinPhone values, so the font size is 13
                // on iOS and 15 elsewhere.
                var lblTajaKhabar = new ExtendedLabel
                {
                    FontFamily = "k010",
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    LineBreakMode = LineBreakMode.WordWrap,
                    TextColor = Color.FromHex ("#222627"),
                    FontSize = Device.OnPlatform(13, 15, 15),
                };
                // The Title path is resolved against whatever BindingContext is set on this view.
                lblTajaKhabar.SetBinding(Label.TextProperty, "Title");
                lblTajaKhabar.Lines = 2;

                var tapGesture = new TapGestureRecognizer();
                // The async lambda runs as an async void event handler, so the inner catch is what
                // handles failures from tracking, page construction or PushAsync.
                tapGesture.Tapped += async (s, e) => {
                    // The as cast gives null when the context is not a HomeModel, and then a tap
                    // does nothing.
                    var objHomeModel = lblTajaKhabar.BindingContext as HomeModel;
                    if (objHomeModel != null)
                    {
                        try
                        {
                            // story_id must be non-blank and not "0" after trimming. For example,
                            // " 0 " and "" are rejected, while "123" goes on to navigate.
                            if ((!string.IsNullOrWhiteSpace(objHomeModel.story_id))&&(objHomeModel.story_id.Trim() != "0"))
                            {
                                string _sSlug = objHomeModel.Slug;
                                // A null GASource makes ToLower throw here, and the outer catch
                                // then ends the tap without any navigation.
                                string GASource = objHomeModel.GASource.ToLower();
                                // "41" opens StoryDetails, "42" PhotoDetails, "43" PhotoSlider and
                                // "44" VideoDetails. Any other value, including null, falls
                                // through to StoryDetails.
                                if (objHomeModel.content_type_id == "41")
                                {
                                     try
                                     {
                                        // With GASource "Home" and slug "abc" the tracked name is
                                        // "art_home_breaking_news_abc_Story". A tracking failure
                                        // is ignored, so navigation still happens.
                                        DependencyService.Get<IGTManager>().Track_App_Page("art_" + GASource + "_breaking_news_" + _sSlug + "_Story");
                                     }
                                     catch
                                    {
                                    }
                                    // The page receives only the "art_<source>_breaking_news_"
                                    // prefix, without the slug or the type suffix.
                                    await this.Navigation.PushAsync(new StoryDetails(_sSlug, "art_" + GASource + "_breaking_news_"));
                                }
                                else if (objHomeModel.content_type_id == "42")
                                {
                                     try
                                    {
                                         DependencyService.Get<IGTManager>().Track_App_Page("art_" + GASource + "_breaking_news_" + _sSlug + "_Photo");
                                       }
                                      catch
                                     {
                                     }
                                    await this.Navigation.PushAsync(new PhotoDetails(_sSlug, "art_" + GASource + "_breaking_news_"));
                                }
                                else if (objHomeModel.content_type_id == "43")
                                {
                                    try
                                    {
                                         DependencyService.Get<IGTManager>().Track_App_Page("art_" + GASource + "_breaking_news_" + _sSlug + "__PhotoSlider");
                                     }
                                    catch
                                    {
                                    }
                                    await this.Navigation.PushAsync(new PhotoSlider(_sSlug, "art_" + GASource + "_breaking_news_"));
                                }
                                else if (objHomeModel.content_type_id == "44")
                                {
                                      try
                                     {
                                          DependencyService.Get<IGTManager>().Track_App_Page("art_" + GASource + "_breaking_news_" + _sSlug + "_Video");
                                     }
                                      catch
                                     {
                                     }
                                     // VideoDetails takes an empty string and "Video" ahead of the
                                     // slug and the prefix.
                                     await this.Navigation.PushAsync(new VideoDetails("", "Video", _sSlug, "art_" + GASource + "_breaking_news_"));
                                }
                                else
                                {
                                    // This is the fallback for unrecognised content types, which
                                    // are tracked and opened the same way as a story.
                                    try
                                     {
                                         DependencyService.Get<IGTManager>().Track_App_Page("art_" + GASource + "_breaking_news_" + _sSlug + "_Story");
                                     }
                                    catch
                                    {
                                    }
                                    await this.Navigation.PushAsync(new StoryDetails(_sSlug, "art_" + GASource + "_breaking_news_"));
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                };

                // The outer white stack holds a horizontally centred column with a requested
                // height of 50. That column holds a padded stack with the label and the tap
                // recognizer, so taps register only on that inner area.
                var mainStack = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0, 0, 0, 0),
                    Spacing = 0,
                    BackgroundColor = Color.White,
                    Orientation = StackOrientation.Vertical,
                    Children =
                    {

                        new StackLayout
                        {
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.Center,
                            Orientation = StackOrientation.Vertical,
                            BackgroundColor = Color.White,
                            Spacing = 0,
                            HeightRequest = 50,
                            Children =
                            {
                                new StackLayout
                                {
                                    VerticalOptions = LayoutOptions.CenterAndExpand,
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    Padding=new Thickness(5,5,5,5),
                                    Spacing = 0,
                                    BackgroundColor = Color.White,
                                    Children =
                                    {
                                        lblTajaKhabar
                                    },
                                    GestureRecognizers =
                                    {
                                        tapGesture
                                    }
                                }
                            }
                        },
                    }

                };

                // Wraps mainStack in a start-aligned stack with zero padding and spacing, so this
                // view adds no extra gap around the block.
                this.Content = new StackLayout
                {
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Children =
                    {
                        mainStack
                    },
                    Padding = new Thickness(0, 0, 0, 0),
                    Spacing = 0
                };
            }
            catch
            {
            }
        }
    }
}
