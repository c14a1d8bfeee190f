/*
 * Handles taps, feed callbacks and navigation for a location page built from a server feed. Two
 * view-model callbacks rebuild the UI. One clears and fills the breaking-news strip. The other
 * clears the header ad banner and appends one card per feed section to stkContents, then shows the
 * page. The tap handlers read ids, slugs and types from the tapped view's children, binding
 * context or tap parameter, and push the matching detail or listing page. They also log analytics
 * events through IGTManager. The handlers share the page's _GASource, pageName, haveData, the
 * loader views, and CommonFunctions.catJson, which is filled with cached JSON just before some
 * pages are created.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Linq;
using Xamarin.Forms;
using CalriNor.ViewModel;
using Newtonsoft.Json;
using CalriNor.Common;
using CalriNor.Model;
using System.ComponentModel;
using Plugin.Connectivity;
using CalriNor.Interface;
using CalriNor.Controls;
using FFImageLoading;
using Xamarin.Forms.Xaml;
using System.Linq.Expressions;
namespace CalriNor.Pages
{
    public partial class LocationPage : ContentPage, INotifyPropertyChanged
    {
        public void Search_Click(object sender, EventArgs e)
        {
            // If MainPage is not a MasterDetailPage, the cast throws and this outer catch swallows
            // it, so the search page is not pushed.
            try
            {
                // Analytics sits in its own try so a tracking failure cannot stop the flyout from
                // closing or the navigation.
                try
                {
                    IGTManager ObjManager = DependencyService.Get<IGTManager>();
                    ObjManager.Track_App_Event("App_Header_List", "search");
                }
                catch { }
                ((MasterDetailPage)Xamarin.Forms.Application.Current.MainPage).IsPresented = false;
                // The flyout is hidden first so the search page is pushed onto the detail's
                // navigation stack with the menu closed.
                Navigation.PushAsync(new SearchPage());
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Handles a tap on a submenu button by routing on the bound SubMenuModel's visibility flag
        /// and type. Types are compared after lower-casing both sides, so "Location" and "location"
        /// match.
        /// </summary>
        public void btnMenu_Clicked(object sender, EventArgs e)
        {
            // The handler acts only while isFooterClick is false. It is set before any navigation,
            // so later taps do nothing while it stays true.
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    var btn = ((ExtendedButton)sender).BindingContext as SubMenuModel;
                    // A missing or empty is_visible_on_front counts as "yes". Any value other than
                    // "yes" or "no" after lower-casing falls through both branches and navigates
                    // nowhere.
                    string visible = string.IsNullOrEmpty(btn.is_visible_on_front) ? "yes" : (btn.is_visible_on_front).ToLower();
                    if (visible == "yes")
                    {
                        // A visible item routes by type. "location" opens a nested LocationPage,
                        // topic/topics/tag/tags open TopicDetails, "category" opens CategoryPage,
                        // and every other type opens CategoryListing.
                        if (btn.type.ToLower() == "location".ToLower())
                        {
                            // The analytics source passed on is this page's _GASource plus "_".
                            // With _GASource "loc", the child gets "loc_".
                            Navigation.PushAsync(new LocationPage(btn.name, true, btn.id, "", "", "", "", btn.is_visible_on_front, pageName, btn.slug, _GASource + "_"));
                        }
                        else if (btn.type.ToLower() == "topic".ToLower() || btn.type.ToLower() == "topics".ToLower() || btn.type.ToLower() == "tag".ToLower() || btn.type.ToLower() == "tags".ToLower())
                        {
                            // TopicDetails takes a TrendingModel, so one is built from the menu
                            // item; the item's name fills both name and name_lng.
                            TrendingModel objtrend = new TrendingModel();
                            objtrend.id = btn.id;
                            objtrend.name = btn.name;
                            objtrend.name_lng = btn.name;
                            objtrend.photo = btn.icon;
                            objtrend.slug = btn.slug;
                            objtrend.url = btn.url;
                            Navigation.PushAsync(new TopicDetails(objtrend, true, _GASource));
                        }
                        else if (btn.type.ToLower() == "category".ToLower())
                        {
                            ISessionService session = DependencyService.Get<ISessionService>();
                            // Cached category JSON for this id is placed in the shared
                            // CommonFunctions.catJson before the category page is constructed.
                            CommonFunctions.catJson = session.GetOfflineJsonData("CategoryFolder", btn.id);
                            Navigation.PushAsync(new CategoryPage(btn.name, true, btn.id, btn.slug, _GASource + "_"));
                        }
                        else
                        {
                            Navigation.PushAsync(new CategoryListing(btn.id, btn.name, true, btn.slug, _GASource + "_"));
                        }
                    }
                    else if (visible == "no")
                    {
                        // A hidden item opens CategoryListing when its type is "subcategory".
                        // Otherwise it opens LocationCategoryIsNotVisible, with cached JSON looked
                        // up by slug, not id.
                        if (btn.type.ToLower() == "subcategory".ToLower())
                        {
                            Navigation.PushAsync(new CategoryListing(btn.id, btn.name, true, btn.slug, _GASource + "_"));
                        }
                        else
                        {
                            ISessionService session = DependencyService.Get<ISessionService>();
                            CommonFunctions.catJson = session.GetOfflineJsonData("LocationCategoryIsNotVisibleFolder", btn.slug);
                            Navigation.PushAsync(new LocationCategoryIsNotVisible(btn.slug, btn.name, btn.id, _GASource + "_"));
                        }
                    }
                }
                catch
                {
                    // On any failure, such as a sender without a SubMenuModel context, the loader
                    // is hidden and the main view shown so the page is not left on the spinner.
                    prgHomeSlider.IsVisible = false;
                    stkMainView.IsVisible = true;
                }
            }

        }

        /// <summary>
        /// Breaking-news callback: the event args are expected to be a NewsModel. Each call clears
        /// the strip first, so repeated calls replace the card rather than stacking copies.
        /// </summary>
        private void objHomePageViewModel_GetBreakingNewsHandle(object sender, EventArgs e)
        {
            try
            {
                stkBreakingNews.Children.Clear();
                NewsModel news = e as NewsModel;
                if (news != null)
                {
                    // Items are copied into a new list. A card is added only when at least one
                    // exists, so an empty feed leaves the strip empty.
                    List<NewsDetailsModel> mn = new List<NewsDetailsModel>();
                    foreach (var ne in news.newsDetailsModel)
                    {
                        mn.Add(ne);
                    }
                    if (mn.Count > 0)
                    {
                        // haveData becomes 1 when items exist but is forced back to 0 when the
                        // device is offline. So 3 items while offline leave haveData at 0.
                        haveData = 1;
                        if (!CrossConnectivity.Current.IsConnected)
                        {
                            haveData = 0;
                        }
                        stkBreakingNews.Children.Add(objCardsLibrary.BreakingNews(mn, _sTitle));
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Feed callback: the event args are expected to be a HomePageModel. The page switches to
        /// the loader at once, and the rebuild is queued on the UI thread. Exceptions thrown inside
        /// that queued block are not caught by this method's catch, which only covers queuing and
        /// the interstitial check.
        /// </summary>
        private void objHomePageViewModel_GetNetworkFeedHandle(object sender, EventArgs e)
        {
            prgHomeSlider.IsVisible = true;
            stkMainView.IsVisible = false;
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    HomePageModel home = e as HomePageModel;
                    if (home != null)
                    {
                        // Order matters. Being online with no sections shows the generic
                        // CommonFunctions.ErrorMessage before the status is checked. Offline with
                        // no sections skips this and goes to the status check, and then to the
                        // render branch.
                        if (CrossConnectivity.Current.IsConnected && (home.sectionsModel == null || home.sectionsModel.Count == 0))
                        {
                            txtNoInternet.Text = CommonFunctions.ErrorMessage;
                            stkNoInternet.IsVisible = true;
                            prgHomeSlider.IsVisible = false;
                        }
                        else if (home.status == "error")
                        {
                            // For a server "error" status, the server's own msg is shown instead
                            // of the generic text.
                            txtNoInternet.Text = home.msg;
                            stkNoInternet.IsVisible = true;
                            prgHomeSlider.IsVisible = false;
                        }
                        else
                        {
                            // The loader row is removed before new sections are appended. It is
                            // re-added at the end only on the first load path.
                            if (stkContents.Children.Contains(stkLoader))
                            {
                                stkContents.Children.Remove(stkLoader);
                            }
                            try
                            {
                                StackLayout stkBL = new StackLayout()
                                {
                                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                                    VerticalOptions = LayoutOptions.FillAndExpand,
                                    Padding = new Thickness(0)
                                };
                                // The header banner is rebuilt on every feed callback. Clearing
                                // first keeps one banner.
                                stkBanner.Children.Clear();
                                AdBanner _adView = new AdBanner();

                                // Size is picked by substring of the configured size text. A size
                                // containing neither "320x50" nor "300x250" leaves the AdBanner's
                                // default size.
                                if (CommonFunctions.HeadBanner_adSize.Contains("320x50"))
                                {
                                    _adView.Size = AdBanner.Sizes.Standardbanner;
                                }
                                else if (CommonFunctions.HeadBanner_adSize.Contains("300x250"))
                                {
                                    _adView.Size = AdBanner.Sizes.MediumRectangle;
                                }
                                // Android centres the banner with no padding and uses the Android
                                // unit id. Other platforms left-align it with negative padding on
                                // three sides and use the iOS unit id.
                                if (Device.OS == TargetPlatform.Android)
                                {
                                    stkBanner.HorizontalOptions = LayoutOptions.CenterAndExpand;
                                    stkBanner.Padding = new Thickness(0);
                                    _adView.unitId = CommonFunctions.Android_HeadBanner_ListingUnitId;
                                }
                                else
                                {
                                    stkBanner.HorizontalOptions = LayoutOptions.StartAndExpand;
                                    stkBanner.Padding = new Thickness(-10, -10, 0, -10);
                                    _adView.unitId = CommonFunctions.IOS_HeadBanner_ListingUnitId;
                                }

                                stkBL.Children.Add(_adView);
                                // The ad view gets a reference to its hidden wrapper; the wrapper
                                // starts invisible.
                                _adView.ParentControl = stkBL;
                                stkBL.IsVisible = false;
                                stkBanner.Children.Add(stkBL);

                            }
                            catch
                            { }
                            // The breaking-news strip is added to the content stack only if it is
                            // not already a child, so later feed callbacks do not insert it twice.
                            if (!stkContents.Children.Contains(stkBreakingNews))
                            {
                                stkContents.Children.Add(stkBreakingNews);
                            }
                            if (home.sectionsModel != null)
                            {
                                // One card is appended per section, in feed order, after whatever
                                // stkContents already holds.
                                foreach (var homeData in home.sectionsModel)
                                {
                                    haveData = 1;
                                    // As in the menu handler, an empty visibility flag defaults to
                                    // "yes". The value is passed to the cards, and Header_Click
                                    // reads it back from the header's BindingContext.
                                    string visible_on_front = string.IsNullOrEmpty(homeData.is_visible_on_front) ? "yes" : (homeData.is_visible_on_front).ToLower();

                                    if (!CrossConnectivity.Current.IsConnected)
                                    {
                                        haveData = 0;
                                    }
                                    // Each section has its own try, so a malformed section, such
                                    // as a null card_type or key, is skipped and the rest still
                                    // render.
                                    try
                                    {
                                        // Sections with data become content cards. Sections
                                        // without data render only when their key contains
                                        // "adsNode", as an inline ad.
                                        if (homeData.data != null && homeData.data.Count > 0)
                                        {
                                            // "eod" cards choose a layout by eodtype: eod1 and
                                            // eod3 share EODType3, eod2 uses EODType2, eod4 uses
                                            // EODType1and4, and eod5 uses EODType5. An unknown
                                            // eodtype adds no card from these branches.
                                            if (homeData.card_type.Trim().ToLower() == "eod")
                                            {
                                                if (homeData.eodtype == "eod1" || homeData.eodtype == "eod3")
                                                {
                                                    StackLayout stkNearBy = new StackLayout()
                                                    {
                                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                                        VerticalOptions = LayoutOptions.FillAndExpand,
                                                        Padding = new Thickness(0, 0, 10, 0)
                                                    };
                                                    stkNearBy.Children.Add(objCardsLibrary.EODType3(homeData.data, null, null, EodListItem_Click, ""));
                                                    stkContents.Children.Add(stkNearBy);
                                                }
                                                else if (homeData.eodtype == "eod2")
                                                {
                                                    StackLayout stkNearBy = new StackLayout()
                                                    {
                                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                                        VerticalOptions = LayoutOptions.FillAndExpand,
                                                        Padding = new Thickness(0, 0, 10, 0)
                                                    };
                                                    stkNearBy.Children.Add(objCardsLibrary.EODType2(homeData.data, null, null, EodListItem_Click, ""));
                                                    stkContents.Children.Add(stkNearBy);
                                                }
                                                else if (homeData.eodtype == "eod4")
                                                {
                                                    StackLayout stkNearBy = new StackLayout()
                                                    {
                                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                                        VerticalOptions = LayoutOptions.FillAndExpand,
                                                        Padding = new Thickness(0, 0, 10, 0)
                                                    };
                                                    // Unlike the other eod layouts, EODType1and4 takes
                                                    // the analytics prefix rather than the item click
                                                    // handler.
                                                    stkNearBy.Children.Add(objCardsLibrary.EODType1and4(homeData.data, "", _GASource + "_"));
                                                    stkContents.Children.Add(stkNearBy);
                                                }
                                                else if (homeData.eodtype == "eod5")
                                                {
                                                    StackLayout stkNearBy = new StackLayout()
                                                    {
                                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                                        VerticalOptions = LayoutOptions.FillAndExpand,
                                                        Padding = new Thickness(0, 0, 10, 0)
                                                    };
                                                    stkNearBy.Children.Add(objCardsLibrary.EODType5(homeData.data, EodListItem_Click, ""));
                                                    stkContents.Children.Add(stkNearBy);
                                                }
                                                stkContents.Children.Add(stkNearBy);
                                            }
                                            else if (homeData.card_type.Trim().ToLower().Contains("vertical") || homeData.card_type.Trim().ToLower().Contains("5_stories"))
                                            {
                                                StackLayout stkArt = new StackLayout()
                                                {
                                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                                    VerticalOptions = LayoutOptions.FillAndExpand,
                                                    Padding = new Thickness(0, 0, 10, 0)
                                                };
                                                stkArt.Children.Add(objCardsLibrary.VerticalCard((homeData.display_name).ToUpper(), Header_Click, VerticalShareIcon_Click, EodListItem_Click, homeData.data, homeData.display_name_url, homeData.url_type, homeData.id, visible_on_front));
                                                stkContents.Children.Add(stkArt);
                                            }
                                            else if (homeData.card_type.Trim().ToLower().Contains("2_stories"))
                                            {
                                                StackLayout stkSelected = new StackLayout()
                                                {
                                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                                    VerticalOptions = LayoutOptions.FillAndExpand,
                                                    Padding = new Thickness(0, 0, 0, 0)
                                                };
                                                stkSelected.Children.Add(objCardsLibrary.ParentingBind((homeData.display_name).ToUpper(), Header_Click, EodListItem_Click, homeData.data, homeData.display_name_url, homeData.url_type, homeData.id, visible_on_front));
                                                stkContents.Children.Add(stkSelected);
                                            }
                                            else
                                            {
                                                // Every remaining card type falls back to a
                                                // horizontal card with a "more" handler.
                                                StackLayout stkSelected = new StackLayout()
                                                {
                                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                                    VerticalOptions = LayoutOptions.FillAndExpand,
                                                    Padding = new Thickness(0, 0, 0, 0)
                                                };
                                                // The "full_horizontal_with_action_location" key and
                                                // every other key both build a HorizontalCard with
                                                // identical arguments.
                                                if (homeData.key == "full_horizontal_with_action_location")
                                                {
                                                    stkSelected.Children.Add(objCardsLibrary.HorizontalCard((homeData.display_name).ToUpper(), Header_Click, EodListItem_Click, More_Click, homeData.data, homeData.display_name_url, homeData.url_type, homeData.id, visible_on_front));
                                                }
                                                else
                                                {
                                                    stkSelected.Children.Add(objCardsLibrary.HorizontalCard((homeData.display_name).ToUpper(), Header_Click, EodListItem_Click, More_Click, homeData.data, homeData.display_name_url, homeData.url_type, homeData.id, visible_on_front));
                                                }
                                                stkContents.Children.Add(stkSelected);
                                            }
                                        }
                                        else if (homeData.key.Trim().Contains("adsNode"))
                                        {
                                            // Ad sections carry their own size and per-platform
                                            // unit ids; CommonFunctions.AdType builds the ad view
                                            // from them.
                                            stkContents.Children.Add(CommonFunctions.AdType(homeData.adTypeSize, homeData.android_UnitId, homeData.iOS_UnitId));
                                        }
                                    }
                                    catch
                                    { }
                                }
                            }
                            // When _i is above 1, a 40-unit spacer ends the list. Otherwise the
                            // loader row is appended at the bottom, but only while online and only
                            // if it is not already present.
                            if (_i > 1)
                            {
                                stkContents.Children.Add(new StackLayout { HeightRequest = 40 });
                            }
                            else
                            {
                                if (CrossConnectivity.Current.IsConnected && !stkContents.Children.Contains(stkLoader))
                                {
                                    stkContents.Children.Add(stkLoader);
                                }
                            }
                        }
                    }
                    // This runs for the error branches too, so stkContents is attached and the
                    // loader flags are reset whatever the outcome. IsBusy and isPullToRefresh are
                    // cleared here.
                    stkMainViewAllData.Children.Add(stkContents);
                    prgHomeSlider.IsVisible = false;
                    stkMainView.IsVisible = true;
                    prg.IsVisible = false;
                    IsBusy = false;
                    isPullToRefresh = false;
                });
                try
                {
                    // The interstitial service is resolved only when the two shared counters are
                    // equal; its own try keeps an ad failure from reaching the outer catch.
                    if (CommonFunctions.interstitialCount == CommonFunctions.interstitialAPICount)
                    {
                        global::Xamarin.Forms.DependencyService.Get<IAdInterstitial>();
                    }
                }
                catch
                { }
            }
            catch (Exception)
            {
                // Reached only for failures outside the queued UI block. It restores the main view
                // so the spinner set above does not stay visible.
                prgHomeSlider.IsVisible = false;
                stkMainView.IsVisible = true;
            }
        }

        /// <summary>
        /// Handles a tap on a card header. The sender is a StackLayout whose first child Label
        /// holds the caption and whose second Label holds the slug in Text and the target type in
        /// ClassId. Its BindingContext holds the "yes"/"no" visibility string, and the tap
        /// parameter carries the id.
        /// </summary>
        public void Header_Click(object sender, EventArgs e)
        {
            try
            {
                StackLayout layout = sender as StackLayout;
                string caption = string.Empty;
                string slug = string.Empty;
                string b_id = string.Empty;
                try
                {
                    // Any layout mismatch, such as a null sender or missing children, throws here
                    // and is swallowed by the inner catch. Navigation is skipped, but the
                    // analytics event below still fires with whatever caption was read.
                    caption = (layout.Children[0] as Label).Text;
                    Label lbl=layout.Children[1] as Label;
                    slug = lbl.Text;
                    // A missing or non-tap parameter leaves b_id empty instead of aborting the
                    // navigation.
                    try { b_id = ((TappedEventArgs)e).Parameter.ToString(); } catch { }
                    string visible = layout.BindingContext as string;
                    if (visible == "yes")
                    {
                        // Visible headers route by ClassId. "category" opens CategoryPage with
                        // pageName as its analytics prefix, "subcategory" opens CategoryListing
                        // with _GASource, and "location" opens LocationPage. Any other ClassId
                        // navigates nowhere.
                        if (lbl.ClassId.ToLower() == "category".ToLower())
                        {
                            ISessionService session = DependencyService.Get<ISessionService>();
                            CommonFunctions.catJson = session.GetOfflineJsonData("CategoryFolder", (b_id));
                            Navigation.PushAsync(new CategoryPage(caption, true, b_id, slug, pageName + "_"));
                        }
                        else if (lbl.ClassId.ToLower() == "subcategory".ToLower())
                        {
                            Navigation.PushAsync(new CategoryListing(b_id, caption, true, slug, _GASource + "_"));
                        }
                        else if (lbl.ClassId.ToLower() == "location".ToLower())
                        {
                            Navigation.PushAsync(new LocationPage(caption, true, (b_id), "", "", "", "", "yes", pageName, slug, pageName + "_"));
                        }
                    }
                    else if (visible == "no")
                    {
                        ISessionService session = DependencyService.Get<ISessionService>();
                        CommonFunctions.catJson = session.GetOfflineJsonData("LocationCategoryIsNotVisibleFolder", (slug));
                        Navigation.PushAsync(new LocationCategoryIsNotVisible(slug, caption, b_id, _GASource + "_"));
                    }
                }
                catch
                {
                }
                try
                {
                    IGTManager ObjManager = DependencyService.Get<IGTManager>();
                    // The event label is "header_" plus the lower-cased caption. A caption "Top
                    // News" logs "header_top news", and a failed read logs just "header_".
                    ObjManager.Track_App_Event("Story_list", "header_" + caption.ToLower());
                }
                catch { }
            }
            catch { }
        }
        /// <summary>
        /// Handles a "more" tap on a horizontal card. The sender's first child is a Grid whose
        /// second child Label is the caption and whose third child Label carries the slug in Text
        /// and the type in ClassId. No visibility flag is checked here.
        /// </summary>
        private void More_Click(object sender, EventArgs e)
        {
            StackLayout layout = sender as StackLayout;
            string caption = string.Empty;
            string slug = string.Empty;
            string b_id = string.Empty;
            try
            {
                Grid grd = layout.Children[0] as Grid;
                caption = (grd.Children[1] as Label).Text;
                Label lbl=grd.Children[2] as Label;
                slug = lbl.Text;
                try { b_id = ((TappedEventArgs)e).Parameter.ToString(); } catch { }
                // Routing matches Header_Click's visible branch, including which prefix each page
                // type receives; other ClassId values navigate nowhere.
                if (lbl.ClassId.ToLower() == "category".ToLower())
                {
                    ISessionService session = DependencyService.Get<ISessionService>();
                    CommonFunctions.catJson = session.GetOfflineJsonData("CategoryFolder", (b_id));
                    Navigation.PushAsync(new CategoryPage(caption, true, b_id, slug, pageName + "_"));
                }
                else if (lbl.ClassId.ToLower() == "subcategory".ToLower())
                {
                    Navigation.PushAsync(new CategoryListing(b_id, caption, true, slug, _GASource + "_"));
                }
                else if (lbl.ClassId.ToLower() == "location".ToLower())
                {
                    Navigation.PushAsync(new LocationPage(caption, true, (b_id), "", "", "", "", "yes", pageName, slug, pageName + "_"));
                }
            }
            catch
            {
            }
            try
            {
                IGTManager ObjManager = DependencyService.Get<IGTManager>();
                // Logged even when navigation failed, as "list_" plus the lower-cased caption, or
                // just "list_" if nothing was read.
                ObjManager.Track_App_Event("Story_list", "list_" + caption.ToLower());
            }
            catch { }
        }

        /// <summary>
        /// Opens the detail page for a tapped story item, using the content type and slug from the
        /// sender's binding context.
        /// </summary>
        public void EodListItem_Click(object sender, EventArgs e)
        {
            try
            {
                string content_type_id = "";
                string slugs = "";

                // The sender is read through dynamic, so any view with a BindingContext works. A
                // sender without that property throws and is swallowed by the outer catch.
                var hm = ((dynamic)sender).BindingContext as HomeModel;
                // A HomeModel context is tried first, then a NewsDetailsModel. If neither matches,
                // both values stay empty, and the item falls to the default branch and opens
                // StoryDetails with an empty slug.
                if (hm != null)
                {
                    content_type_id = hm.content_type_id;
                    slugs = hm.Slug;
                }
                else
                {
                    var nw = ((dynamic)sender).BindingContext as NewsDetailsModel;
                    if (nw != null)
                    {
                        content_type_id = nw.content_type_id;
                        slugs = nw.slug;
                    }
                }
                try
                {
                    IGTManager ObjManager = DependencyService.Get<IGTManager>();
                    ObjManager.Track_App_Event("Story_list", "Story Detail");
                }
                catch
                {
                }
                // Each known content_type_id maps to one page type and one page-name suffix: 41
                // Story, 42 Photo, 43 PhotoSlider, 44 Video. With _GASource "loc" and slug "abc",
                // type 42 logs "art_loc_abc_Photo" and opens PhotoDetails with prefix "art_loc_".
                if (content_type_id == "41")
                {
                    try
                    {
                        IGTManager ObjManager = DependencyService.Get<IGTManager>();
                        ObjManager.Track_App_Page("art_" + _GASource + "_" + slugs + "_Story");
                    }
                    catch
                    {
                    }
                    Navigation.PushAsync(new StoryDetails(slugs, "art_" + _GASource + "_"));
                }
                else if (content_type_id == "42")
                {
                    try
                    {
                        IGTManager ObjManager = DependencyService.Get<IGTManager>();
                        ObjManager.Track_App_Page("art_" + _GASource + "_" + slugs + "_Photo");
                    }
                    catch
                    {
                    }
                    Navigation.PushAsync(new PhotoDetails(slugs, "art_" + _GASource + "_"));
                }
                else if (content_type_id == "43")
                {
                    try
                    {
                        IGTManager ObjManager = DependencyService.Get<IGTManager>();
                        ObjManager.Track_App_Page("art_" + _GASource + "_" + slugs + "_PhotoSlider");
                    }
                    catch
                    {
                    }
                    Navigation.PushAsync(new PhotoSlider(slugs, "art_" + _GASource + "_"));
                }
                else if (content_type_id == "44")
                {
                    try
                    {
                        IGTManager ObjManager = DependencyService.Get<IGTManager>();
                        ObjManager.Track_App_Page("art_" + _GASource + "_" + slugs + "_Video");
                    }
                    catch
                    {
                    }
                    // VideoDetails is given an empty first argument and the fixed text "Video"
                    // ahead of the slug.
                    Navigation.PushAsync(new VideoDetails("", "Video", slugs, "art_" + _GASource + "_"));
                }
                else  //For default/other content types
                {
                    // Page tracking has its own try in each branch, so a tracking failure still
                    // lets the page be pushed.
                    try
                    {
                        IGTManager ObjManager = DependencyService.Get<IGTManager>();
                        ObjManager.Track_App_Page("art_" + _GASource + "_" + slugs + "_Story");
                    }
                    catch
                    {
                    }
                    Navigation.PushAsync(new StoryDetails(slugs, "art_" + _GASource + "_"));
                }
            }
            catch
            { }
        }

    }
}
