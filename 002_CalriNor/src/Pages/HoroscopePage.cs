/*
 * Shows the detail screen for one horoscope entry inside a scrolling page with a header and footer
 * menu. On the first appearance the page builds its chrome and calls GetData, which passes cached
 * JSON, when there is any, to the view model and asks it to load the entry. The view model answers
 * through GetHoroscopeDetalsHandle, whose handler builds the content with GetDetails on the main
 * thread. That handler is attached on every appearance and detached on every disappearance.
 * Connectivity changes show or hide a no-internet banner and retry the load while no content
 * exists.
 */
using FFImageLoading.Forms;
using FFImageLoading.Cache;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Interface;
using CalriNor.ViewModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CalriNor.Pages
{
    public partial class HoroscopePage : ContentPage
    {
        /// <summary>
        /// True only until the first OnDisappearing; it decides whether OnAppearing builds the
        /// header, footer and content or only reattaches the data handler and reveals the existing
        /// view.
        /// </summary>
        bool _OnAppearing = true;
        CalriNor.Common.CardsLibrary objCardsLibrary;
        string pageName;
        string folderName;
        StackLayout stkAll;
        /// <summary>
        /// One ScrollView for the page's lifetime; its Scrolled handler is attached only on the
        /// first appearance, so later appearances do not stack duplicate handlers.
        /// </summary>
        ScrollView scrPage = new ScrollView();
        string _title;
        string _id;
        /// <summary>
        /// Source of the horoscope data; results come back through its GetHoroscopeDetalsHandle
        /// event rather than a return value.
        /// </summary>
        HomePageViewModel objHomePageViewModel = new HomePageViewModel();
        /// <summary>
        /// Scroll offset of the last Scrolled event plus 100, kept as a threshold that a new offset
        /// must pass before the bars hide; see scrPage_Scrolled.
        /// </summary>
        double PrvScrollPosition;
        DateTime lastSavedDateTime = DateTime.Now.ToLocalTime().AddDays(-1);
        /// <summary>
        /// The three share links stay empty until a data result arrives; the result handler then
        /// sets them, and sets them to null when the result has no model.
        /// </summary>
        string ShareURl = "";
        string twitter_Url = "";
        string facebook_url = "";
        double CurrentScrollPosition;
        /// <summary>
        /// Holds all detail content; GetData clears it before each load, and the connectivity
        /// handler treats an empty child list as "nothing loaded yet".
        /// </summary>
        StackLayout stkContents = new StackLayout { Padding = new Thickness(0, 10, 0, 0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
        /// <summary>
        /// Guards the footer handlers so only the first footer tap after an appearance navigates;
        /// OnAppearing resets it, which stops repeated taps from pushing several pages.
        /// </summary>
        bool isFooterClick = false;


        /// <summary>
        /// The id selects the entry to load and the cache entry to read; stitle becomes the share
        /// title and is passed to the header.
        /// </summary>
        public HoroscopePage(string id, string stitle)
        {
            objCardsLibrary = new CardsLibrary();
            // The default navigation bar is hidden because OnAppearing adds a custom header built
            // by CardsLibrary.
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();

            pageName = "HoroscopePage";
            folderName = "HoroscopeFolder";
            txtNoInternet.Text = ServerAPIConfig.Message_no_internet;

            _title = stitle;
            _id = id;
            // Clears the four static ad unit ids on CommonFunctions, so the head banner built
            // later gets whatever these hold at that point, empty unless something sets them in
            // between.
            CommonFunctions.Android_HeadBanner_ListingUnitId = string.Empty;
            CommonFunctions.IOS_HeadBanner_ListingUnitId = string.Empty;
            CommonFunctions.Android_InterstitialUnitId = string.Empty;
            CommonFunctions.IOS_InterstitialUnitId = string.Empty;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Re-enables the footer menu each time the page is shown, including after returning
            // from a page that a footer tap opened.
            isFooterClick = false;
            try
            {
                DependencyService.Get<IGTManager>().Track_App_Page("horoscope");
            }
            catch
            {
            }

            ((MasterDetailPage)Application.Current.MainPage).IsGestureEnabled = true;
            // Subscribed on every appearance and removed in OnDisappearing, so exactly one
            // subscription is active while the page is visible.
            CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;
            if (_OnAppearing)
            {
                try
                {
                    scrPage.Scrolled += scrPage_Scrolled;
                    stkHeaderMain.Children.Add(objCardsLibrary.Header(_title + "StoryDetails", pageName, true,
                           new EventHandler(LeftMenu_Click), null,
                           new EventHandler(Share_Click), null, false));
                    stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(new EventHandler(StkHome_Click),
                        new EventHandler(StkTrending_Click),
                        new EventHandler(AddPost_Click),
                        new EventHandler(UserProfile_Click),
                        new EventHandler(Notification_Click)));


                    // The handler must be attached before GetData runs, or a result raised during
                    // that call would be missed.
                    objHomePageViewModel.GetHoroscopeDetalsHandle += objHomePageViewModel_GetHoroscopeDetalsHandle;

                    GetData();
                }
                catch
                {
                }
            }
            else
            {

                objHomePageViewModel.GetHoroscopeDetalsHandle += objHomePageViewModel_GetHoroscopeDetalsHandle;
                // On a return visit the content from the first load is still in place, so the
                // spinner is hidden and the main view shown without fetching again.
                prgHomeSlider.IsVisible = false;
                stkMainView.IsVisible = true;
            }
        }

        protected override void OnDisappearing()
        {
            try
            {
                CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;
                // The view-model handler is detached here and attached again on every later
                // appearance, so data results are received only while the page is visible.
                objHomePageViewModel.GetHoroscopeDetalsHandle -= objHomePageViewModel_GetHoroscopeDetalsHandle;
                // From now on OnAppearing takes the short path and neither rebuilds the chrome nor
                // refetches data.
                _OnAppearing = false;
                this.BindingContext = null;
                base.OnDisappearing();
                GC.Collect();
            }
            catch
            {
            }
        }

        private void Current_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            try
            {
                // Reconnecting hides the banner and refetches only when no content has been built;
                // if content exists it is kept as is.
                if (e.IsConnected)
                {
                    stkNoInternet.IsVisible = false;
                    if (stkContents.Children.Count <= 0)
                    {
                        prgHomeSlider.IsVisible = true;
                        stkMainView.IsVisible = false;
                        GetData();
                    }
                }
                else { stkNoInternet.IsVisible = true; }
            }
            catch
            {
            }
        }

        private void btn_DismissNoInternet(object sender, EventArgs e)
        {
            stkNoInternet.IsVisible = false;
        }

        /// <summary>
        /// Loads the entry named by _id from the "HoroscopeFolder" store, showing the no-internet
        /// banner at once when offline.
        /// </summary>
        private void GetData()
        {
            try
            {
                // Clearing first keeps a retry from appending a second copy of the content.
                stkContents.Children.Clear();
                string offlineJson = string.Empty;
                // Cached JSON is read when offline, or when RefreshDBTime is positive even while
                // online; otherwise an empty string is passed and the view model gets no cached
                // data.
                if (!CrossConnectivity.Current.IsConnected || ServerAPIConfig.RefreshDBTime > 0)
                {
                    offlineJson = DependencyService.Get<ISessionService>().GetOfflineJsonData(folderName, this._id);
                }
                objHomePageViewModel.GetHoroscopeDetailsData(folderName, this._id, offlineJson);

                // This check runs after the view-model call, so when offline the banner text is
                // reset to the standard message and the spinner is hidden whatever that call did.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    txtNoInternet.Text = ServerAPIConfig.Message_no_internet;
                    stkNoInternet.IsVisible = true;
                    prgHomeSlider.IsVisible = false;
                }
            }
            catch
            {
            }
        }

        //Share Link
        public void Share_Click(object sender, EventArgs args)
        {
            // Sends the share links stored by the data handler; tapping share before any result
            // arrives sends empty strings, and after a result without a model it sends nulls.
            try
            {
                try
                {
                    // Analytics is wrapped on its own so a tracking failure does not stop the
                    // share call below.
                    DependencyService.Get<IGTManager>().Track_App_Event("ShareApp", "ShareAppClicked");
                }
                catch {
                }
                DependencyService.Get<ISessionService>().ShareThisApp(ShareURl, twitter_Url, facebook_url, _title, "Bridelin");
            }
            catch { }
        }

        /// <summary>
        /// Receives the view model's result, which arrives as the EventArgs argument and is cast to
        /// HoroscopeDetals; any other argument type is ignored.
        /// </summary>
        private void objHomePageViewModel_GetHoroscopeDetalsHandle(object sender, EventArgs e)
        {

            try
            {

                // BeginInvokeOnMainThread only queues the work, so this method returns before the
                // content is built and the interstitial check below runs first.
                Device.BeginInvokeOnMainThread(
                      () =>
                      {
                          CalriNor.Model.HoroscopeDetals objHoroscopeDetals = e as CalriNor.Model.HoroscopeDetals;
                          if (objHoroscopeDetals != null)
                          {
                              // The ?. operators let an error result without a model set the links
                              // to null instead of throwing.
                              ShareURl = objHoroscopeDetals.horoscopeModel?.shorten_url;
                              twitter_Url = objHoroscopeDetals.horoscopeModel?.share_twitter_url;
                              facebook_url = objHoroscopeDetals.horoscopeModel?.share_facebook_url;

                              try
                              {
                                  // A missing model while online shows the generic error text.
                                  // While offline a missing model falls through to the status
                                  // check, and if that is not "error" it reaches the build branch.
                                  if (CrossConnectivity.Current.IsConnected && objHoroscopeDetals.horoscopeModel == null)
                                  {
                                      txtNoInternet.Text = CommonFunctions.ErrorMessage;
                                      stkNoInternet.IsVisible = true;
                                  }
                                  else if 
                            (objHoroscopeDetals.status == "error")
                                  {
                                      // Shows the message text sent with the error result.
                                      txtNoInternet.Text = objHoroscopeDetals.msg;
                                      stkNoInternet.IsVisible = true;
                                  }
                                  else
                                  {
                                      // The 40-unit spacer leads the content at the top of the
                                      // scroll area.
                                      stkContents.Children.Add(new StackLayout { HeightRequest = 40 });
                                      try
                                      {
                                          StackLayout stkHeadBanner = new StackLayout { VerticalOptions = LayoutOptions.Start };
                                          AdBanner adHeadBanner = new AdBanner();
                                          // The size comes from the shared HeadBanner_adSize text:
                                          // "320x50" gives a standard banner and "300x250" a
                                          // medium rectangle; any other text leaves the AdBanner's
                                          // default size.
                                          if (CommonFunctions.HeadBanner_adSize.Contains("320x50"))
                                              adHeadBanner.Size = AdBanner.Sizes.Standardbanner;
                                          else if (CommonFunctions.HeadBanner_adSize.Contains("300x250"))
                                              adHeadBanner.Size = AdBanner.Sizes.MediumRectangle;

                                          if (Device.OS == TargetPlatform.Android)
                                          {
                                              stkHeadBanner.HorizontalOptions = LayoutOptions.CenterAndExpand;
                                              stkHeadBanner.Padding = new Thickness(0);
                                              adHeadBanner.unitId = CommonFunctions.Android_HeadBanner_ListingUnitId;
                                          }
                                          else
                                          {
                                              stkHeadBanner.HorizontalOptions = LayoutOptions.StartAndExpand;
                                              // On iOS the negative left, top and bottom padding
                                              // pull the banner outward by 10 units beyond its
                                              // container's edges.
                                              stkHeadBanner.Padding = new Thickness(-10, -10, 0, -10);
                                              adHeadBanner.unitId = CommonFunctions.IOS_HeadBanner_ListingUnitId;
                                          }
                                          stkHeadBanner.Children.Add(adHeadBanner);
                                          adHeadBanner.ParentControl = stkHeadBanner;
                                          // The banner container is added hidden, and nothing in
                                          // this page makes it visible.
                                          stkHeadBanner.IsVisible = false;
                                          stkContents.Children.Add(stkHeadBanner);
                                      }
                                      catch
                                      {
                                      }
                                      stkContents.Children.Add(GetDetails(objHoroscopeDetals.horoscopeModel));

                                      stkContents.Children.Add(new StackLayout { HeightRequest = 50 });

                                      // stkAll is created once and then emptied and refilled, so
                                      // it holds at most the single ScrollView.
                                      if (stkAll == null)
                                          stkAll = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
                                      if (stkAll.Children.Count > 0)
                                      {
                                          stkAll.Children.Clear();
                                      }
                                      scrPage.Content = stkContents;
                                      stkAll.Children.Add(scrPage);
                                      stkMainView.Children.Add(stkAll);


                                  }
                                  // In the error branches the spinner is also hidden and the view
                                  // shown, with only the banner message as content; the catch
                                  // below does the same so a build failure never leaves the
                                  // spinner running.
                                  prgHomeSlider.IsVisible = false;
                                  stkMainView.IsVisible = true;
                              }
                              catch
                              {
                                  prgHomeSlider.IsVisible = false;
                                  stkMainView.IsVisible = true;
                              }
                          }
                      });

                try
                {
                    if (CommonFunctions.interstitialCount == CommonFunctions.interstitialAPICount)
                    {
                        var service1 = DependencyService.Get<IAdInterstitial>();
                    }
                }
                catch { }




            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds a layout with two stacked sections: an image section, then a text section with
        /// title, author and date line, short description and, if present, the full content. A null
        /// model throws at the first member access inside the try, so only the two empty sections
        /// are returned. The same applies to a bad image URL or an unparsable date: the catch skips
        /// the rest and returns what was already added.
        /// </summary>
        StackLayout GetDetails(CalriNor.Model.HoroscopeModel objHoroscopeModel)
        {
            StackLayout stkMain = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(0, 0, 0, 0), BackgroundColor = Color.FromHex("#eeeeee") };
            StackLayout stkData = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(10, 10, 10, 10), BackgroundColor = Color.FromHex("#eeeeee"), Spacing = 0 };
            try
            {
                Grid grdImg = new Grid { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
                // The cache entry is invalidated first, and the image is always added.
                CachedImage.InvalidateCache(objHoroscopeModel.featured_image, CacheType.All, true);
                {
                    // An empty, relative or null URL throws inside getImages, which ends the build
                    // at this step through the catch below.
                    var img = ImageBind(objHoroscopeModel.featured_image);
                    img.BackgroundColor = Color.FromHex("#fff");
                    grdImg.Children.Add(img);
                }
                StackLayout StImg = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Children = { grdImg } };
                stkMain.Children.Add(StImg);

                StackLayout stkTitle = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
                ExtendedLabel lblTitle = new ExtendedLabel
                {
                    Text = objHoroscopeModel.title,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.Black,
                    FontFamily = "Montserrat-Regular",
                    LineBreakMode = LineBreakMode.WordWrap,
                    FontSize = 18
                };
                stkTitle.Children.Add(lblTitle);
                stkData.Children.Add(stkTitle);

                // The author object is set as BindingContext so StkAuther_Click can read it from
                // the tapped layout.
                StackLayout stkAuther = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, BindingContext = objHoroscopeModel.author };
                // The author row and its tap handler exist only for a non-blank name; without them
                // no tap reaches StkAuther_Click.
                if (objHoroscopeModel.author != null && objHoroscopeModel.author.name != null && objHoroscopeModel.author.name.Trim() != "")
                {
                    ExtendedLabel lblAuther = new ExtendedLabel
                    {
                        Text = objHoroscopeModel.author.name,
                        TextColor = Color.FromHex("333333"),
                        FontFamily = "Montserrat-Light",
                        LineBreakMode = LineBreakMode.WordWrap,
                        FontSize = 12
                    };
                    var tapAuther = new TapGestureRecognizer();
                    tapAuther.Tapped += StkAuther_Click;
                    stkAuther.GestureRecognizers.Add(tapAuther);
                    stkAuther.Children.Add(lblAuther);

                }
                // The date is parsed with the current culture. The pattern gives the short day
                // name, day number, full month name, four-digit year, 24-hour time and the AM/PM
                // designator, after a " | " separator that follows the author name.
                if (objHoroscopeModel.modified != null && objHoroscopeModel.modified.Trim() != "")
                {
                    var output = System.Convert.ToDateTime(objHoroscopeModel.modified);
                    var Daydate = " | " + String.Format("{0:ddd, d MMMM yyyy, HH:mm tt}", output);


                    StackLayout stkDateTime = new StackLayout { Padding = new Thickness(0, 4, 0, 0), HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
                    ExtendedLabel lblDateTime = new ExtendedLabel
                    {
                        TextColor = Color.FromHex("555555"),
                        FontFamily = "Montserrat-Light",
                        Text = Daydate,
                        LineBreakMode = LineBreakMode.WordWrap,
                        FontSize = 12
                    };
                    stkDateTime.Children.Add(lblDateTime);
                    stkAuther.Children.Add(stkDateTime);
                }
                stkData.Children.Add(stkAuther);

                StackLayout stkDescription = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(0, 10, 0, 10) };
                ExtendedLabel lblLongDescription = new ExtendedLabel
                {
                    FontFamily = "Lohit-Devanagari",
                    TextColor = Color.FromHex("#000000"),
                    LineBreakMode = LineBreakMode.WordWrap,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    FontSize = 14,
                    Text = objHoroscopeModel.short_description
                };
                stkDescription.Children.Add(lblLongDescription);
                stkData.Children.Add(stkDescription);

                // The full content is shown only when it is not blank, on a darker grey panel
                // below the short description.
                if (objHoroscopeModel.content != null && objHoroscopeModel.content.Trim() != "")
                {
                    StackLayout stkContent = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Color.FromHex("#ddd") };
                    ExtendedLabel lblContent = new ExtendedLabel
                    {
                        FontFamily = "Lohit-Devanagari",
                        TextColor = Color.FromHex("#000000"),
                        Margin = new Thickness(10, 10, 10, 5),
                        LineBreakMode = LineBreakMode.WordWrap,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Text = objHoroscopeModel.content,
                        FontSize = 14,
                    };

                    stkContent.Children.Add(lblContent);
                    stkData.Children.Add(stkContent);
                }


            }
            catch { }



            // Spacing 0 puts the text section directly under the image.
            StackLayout stkMainListRecord = new StackLayout { };
            stkMainListRecord.Children.Add(stkMain);
            stkMainListRecord.Children.Add(stkData);
            stkMainListRecord.Spacing = 0;
            return stkMainListRecord;
        }


        private void StkAuther_Click(object sender, EventArgs e)
        {
            try
            {
                // Relies on the sender being the author StackLayout that GetDetails tagged with
                // the author as BindingContext.
                StackLayout stkCateg = (StackLayout)sender;

                if (stkCateg != null)
                {
                    CalriNor.Model.AuthorDetails objauthor = ((StackLayout)sender).BindingContext as CalriNor.Model.AuthorDetails;
                    // Opens the author page with the author's user_id and name; the call is not
                    // awaited, so failures during navigation are not caught here.
                    Navigation.PushAsync(new Auther(objauthor.user_id, objauthor.name));
                }
            }
            catch { }
        }

        public CachedImage ImageBind(string imgSource)
        {

            // RetryCount 0 means a failed download is not retried, so RetryDelay is never applied.
            CachedImage image = new CachedImage
            {
                RetryCount = 0,
                RetryDelay = 250,
                CacheDuration = TimeSpan.FromDays(30),
                DownsampleToViewSize = true,
                TransparencyEnabled = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = getImages(imgSource),
                Aspect = Aspect.Fill
            };
            image.WidthRequest = App.ScreenWidth;
            // Keeps a 16:9 frame at full screen width: a width of 360 gives a height of 360 / 16 *
            // 9 = 202.5.
            image.HeightRequest = (App.ScreenWidth / 16 * 9);
            return image;
        }

        /// <summary>
        /// new Uri accepts only an absolute URL and throws on anything else, including null.
        /// </summary>
        UriImageSource getImages(string imgUrl)
        {
            return new UriImageSource { CachingEnabled = false, Uri = new Uri(imgUrl) };
        }

        /// <summary>
        /// Slides the header up by 80 and the footer down by 80 when scrolling down or near the
        /// end, and brings them back at the top or when scrolling up. Each animation lasts 70 ms
        /// and the footer starts after the header finishes.
        /// </summary>
        async void scrPage_Scrolled(object sender, ScrolledEventArgs e)
        {
            CurrentScrollPosition = e.ScrollY;

            // At the top, or overscrolled above it, both bars are always shown.
            if (e.ScrollY < 0 || e.ScrollY == 0)
            {
                await stkHeaderMain.TranslateTo(0, 0, 70);
                await stkfooterBar.TranslateTo(0, 0, 70);
            }
            else if (CurrentScrollPosition > PrvScrollPosition)
            {
                await stkHeaderMain.TranslateTo(0, -80, 70);
                await stkfooterBar.TranslateTo(0, 80, 70);
            }
            else if (((ScrollView)sender).ContentSize.Height < e.ScrollY + 600)
            {
                await stkHeaderMain.TranslateTo(0, -80, 70);
                await stkfooterBar.TranslateTo(0, 80, 70);
            }
            else if (PrvScrollPosition > CurrentScrollPosition)
            {
                await stkHeaderMain.TranslateTo(0, 0, 70);
                await stkfooterBar.TranslateTo(0, 0, 70);
            }
            // The extra 100 is the hysteresis margin described above.
            PrvScrollPosition = (CurrentScrollPosition + 100);

        }

        /// <summary>
        /// The header's left button acts as back: it records the event and pops this page.
        /// </summary>
        private void LeftMenu_Click(object sender, EventArgs e)
        {
            try
            {
                DependencyService.Get<IGTManager>().Track_App_Event("App_Header_List", "Left Navigation");
            }
            catch { }


            try
            {
                Navigation.PopAsync().ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Each footer handler follows the same pattern: it claims the isFooterClick guard, records
        /// an analytics event under its own label, then pushes the target page.
        /// </summary>
        private void StkHome_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Home");
                }
                catch { }
                try
                {
                    Navigation.PushAsync(new HomePage(""));
                }
                catch { }
            }
        }

        private async void StkTrending_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Videos");
                }
                catch
                {
                }
                try
                {
                    // Unlike the other footer handlers, this push is awaited, so failures during
                    // the push are caught here.
                    await Navigation.PushAsync(new Videos("footer_"));
                }
                catch (Exception ex)
                {
                }
            }
        }

        private void AddPost_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "States");
                }
                catch
                {
                }
                try
                {
                    // The arguments select a category page; they are passed as they stand.
                    Navigation.PushAsync(new CategoryPage("राज्य", false, "119", "state-news", "footer_"));
                }
                catch (Exception ex)
                {
                }
            }
        }

        private void Notification_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "E-Paper");
                }
                catch
                {
                }
                try
                {
                    Navigation.PushAsync(new WebViewPage(""));
                }
                catch { }
            }
        }
        /// <summary>
        /// Tracked under the label "Live TV" and opens the LiveTV page.
        /// </summary>
        private void UserProfile_Click(object sender, EventArgs e)
        {
            if (!isFooterClick)
            {
                isFooterClick = true;
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Live TV");
                }
                catch
                {
                }
                try
                {
                    Navigation.PushAsync(new LiveTV());
                }
                catch { }
            }
        }

    }
}
