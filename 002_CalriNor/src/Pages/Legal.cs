/*
 * Shows a legal-text page. When the page appears, it builds a header and a footer menu from a card
 * library and asks the static-pages view model for the "legal" page. When the view model raises
 * its event with a model that has non-empty data, the HTML is shown in a web view inside a scroll
 * view and the loading spinner gives way to the content. Scrolling slides the header up and the
 * footer down out of view, and back again. Footer buttons log an analytics event and push another
 * page, and a flag allows only one such navigation per appearance.
 */
#region "References"

using System;

using Xamarin.Forms;
using CalriNor.Controls;
using CalriNor.Common;
using CalriNor.ViewModel;
using CalriNor.Model;

#endregion "References"

namespace CalriNor.Pages {
    public class Legal: ContentPage {

        #region "Variables"
        /// <summary>
        /// Checked in OnAppearing to choose between a full load (header, footer and content
        /// request) and only swapping the spinner for the content; it starts true.
        /// </summary>
        bool _OnAppearing = true;
        CardsLibrary objCardsLibrary = new CardsLibrary();
        StaticPagesViewModel objStaticPagesViewModel = new StaticPagesViewModel();
        /// <summary>
        /// Passed to the card library's header builder together with the title.
        /// </summary>
        string pageName = "Legal";
        /// <summary>
        /// Header title; it stays empty unless the two-argument constructor supplies one.
        /// </summary>
        string _title = "";
        /// <summary>
        /// One scroll view is reused across loads: CardBinding replaces its content, and its
        /// Scrolled event drives the header and footer animation.
        /// </summary>
        ScrollView scrPage = new ScrollView();
        /// <summary>
        /// Created on the first CardBinding, then cleared and refilled on each later one.
        /// </summary>
        StackLayout stkAll;
        /// <summary>
        /// Baseline for the next Scrolled event; it holds the last offset plus 100, not the offset
        /// itself (see scrPage_Scrolled).
        /// </summary>
        double PrvScrollPosition;
        double CurrentScrollPosition;
        /// <summary>
        /// Set by the first footer tap to block further footer navigation until OnAppearing clears
        /// it.
        /// </summary>
        bool isFooterClick;
        ExtendedLabel txtNoInternet = new ExtendedLabel {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalTextAlignment = TextAlignment.Center,
            FontFamily = "Montserrat-Regular",
            FontSize = 12,
            TextColor = Color.FromHex("FFF")
        };

        #endregion "Variables"

        #region "Objects"
        /// <summary>
        /// Header slot; filled in OnAppearing and slid up and down by the scroll handler.
        /// </summary>
        StackLayout stkHeader;
        StackLayout stkBottomBar;
        /// <summary>
        /// Wraps the notice strip and the bottom bar so the scroll handler moves them together as
        /// one unit.
        /// </summary>
        StackLayout stkfooterBar;
        StackLayout stkNoInternet;
        /// <summary>
        /// Spinner container; it starts visible and covers the content area until data arrives or
        /// binding fails.
        /// </summary>
        StackLayout prgHomeSlider;
        StackLayout stkHeaderMain;
        /// <summary>
        /// Holds the loaded page; it becomes visible at the same moment prgHomeSlider is hidden.
        /// </summary>
        StackLayout stkMainView = new StackLayout {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            IsVisible = false
        };
        #endregion "Objects"
        public Legal()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);
            this.BackgroundColor = Color.White;
            // pageContent assigns stkHeader, stkBottomBar, stkfooterBar and prgHomeSlider, so it
            // must run before OnAppearing or the scroll handler uses them.
            this.Content = pageContent();
        }

        public Legal(string Img, string stitle)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasBackButton(this, false);
            // Stored before the layout is built, but the header that shows it is only created in
            // OnAppearing.
            _title = stitle;
            this.BackgroundColor = Color.White;
            this.Content = pageContent();
        }
        #region "Override function"
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // Re-enables footer navigation each time the page comes back into view, for
                // example after returning from a page that a footer tap pushed.
                isFooterClick = false;
                #region "ga hit"
                try {
                    // The inner empty catch keeps an analytics failure from skipping the rest of
                    // OnAppearing.
                    DependencyService.Get<IGTManager>().Track_App_Page("Legal");
                } catch {

                }
                #endregion
                ((MasterDetailPage)(Application.Current).MainPage).IsGestureEnabled = true;
                if (_OnAppearing == true)
                {
                    try
                    {
                        // Clearing first keeps repeated appearances from stacking a second header
                        // or footer menu.
                        stkHeader.Children.Clear();
                        stkBottomBar.Children.Clear();
                        stkHeader.Children.Add(objCardsLibrary.Header(_title,pageName, false, LeftMenu_Click, null,null,null,false));
                        stkBottomBar.Children.Add(objCardsLibrary.FooterMenu1(StkHome_Click, StkTrending_Click, AddPost_Click, UserProfile_Click, Notification_Click));
                        // Subscribed before the request so the reply is not missed; the matching
                        // removal is in OnDisappearing.
                        objStaticPagesViewModel.GetStaticAboutHandle += objStaticPagesViewModel_GetStaticAboutHandle;                        
                        // The page text comes back through GetStaticAboutHandle rather than as a
                        // return value.
                        objStaticPagesViewModel.GetStaticPages("legal");
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // The content is already built in this case, so only the spinner and content
                    // visibility are swapped.
                    prgHomeSlider.IsVisible = false;
                    stkMainView.IsVisible = true;
                }
            }
            catch
            {

            }
        }

        protected override void OnDisappearing() {
            try {
                // Removing the handler stops the view model from calling back into this page after
                // it leaves the screen.
                objStaticPagesViewModel.GetStaticAboutHandle -= objStaticPagesViewModel_GetStaticAboutHandle;
                this.BindingContext = null;
                base.OnDisappearing();
                GC.Collect();
            } catch {

            }
        }
        #endregion "Override function"

        #region "Functions"

        void objStaticPagesViewModel_GetStaticAboutHandle(object sender, EventArgs e)
        {
            try
            {
                // The view model passes the model as the event args; any other args type becomes
                // null here and is ignored.
                StaticPagesModel objStaticPagesModel = e as StaticPagesModel;
                // On null or empty data nothing changes, so the spinner stays shown and the
                // content stays hidden.
                if (objStaticPagesModel != null && !string.IsNullOrEmpty(objStaticPagesModel.Data))
                {
                    CardBinding(objStaticPagesModel.Data);                    
                    prgHomeSlider.IsVisible = false;
                    stkMainView.IsVisible = true;
                }

            }
            catch (Exception ex)
            {

            }
        }

        void CardBinding(string _data)
        {
            try
            {
                // Connects the header and footer slide animation to the scroll view that will hold
                // this content.
                scrPage.Scrolled += scrPage_Scrolled;
                // Content column: a 70-unit spacer leaves room under the header, which the page
                // grid draws over the top of the content. Then comes the web view, whose HTML has
                // every backslash removed, e.g. <a href=\"x\"> becomes <a href="x">. A 30-unit
                // spacer closes the column.
                StackLayout mainStack = new StackLayout
                {
                    Padding = new Thickness(10, 0, 0, 0),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Children =
                    {
                        new StackLayout { HeightRequest=70 },                        
                        new ExtendedWebView { VerticalOptions = LayoutOptions.FillAndExpand,HorizontalOptions=LayoutOptions.FillAndExpand, Source = new HtmlWebViewSource{ Html = _data.Replace("\\","") } },                      
                        new StackLayout { HeightRequest=30 }
                    }
                };

                if(stkAll == null)
                {
                    stkAll = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
                }

                // stkAll is emptied so that scrPage is its only child after each call.
                stkAll.Children.Clear();
                stkMainView.Children.Clear();
                scrPage.Content = mainStack;
                stkAll.Children.Add(scrPage);
                // stkMainView is cleared above, so stkAll is added to it only once per call.
                stkMainView.Children.Add(stkAll);

                prgHomeSlider.IsVisible = false;
                stkMainView.IsVisible = true;

            }
            catch (Exception ex)
            {
                // Even on failure the spinner is removed and the content view is shown, so an
                // exception does not leave the page stuck on the loader.
                prgHomeSlider.IsVisible = false;
                stkMainView.IsVisible = true;
            }
        }

        /// <summary>
        /// Hides the bars by sliding the header up 50 and the footer down 50, and restores them at
        /// offset zero or above the top. Each TranslateTo runs for 70 ms, and the footer waits for
        /// the header's animation to finish. Trace: with Prv at 0, ScrollY 30 hides the bars and
        /// sets Prv to 130. Then ScrollY 60 is not above 130, so, unless it is within 600 of the
        /// content end, it reaches the last branch and shows the bars again.
        /// </summary>
        async void scrPage_Scrolled(object sender, ScrolledEventArgs e)
        {
            CurrentScrollPosition = e.ScrollY;
            if (e.ScrollY < 0 || e.ScrollY == 0)
            {
                await stkHeader.TranslateTo(0, 0, 70);
                await stkfooterBar.TranslateTo(0, 0, 70);
            }
            else if (CurrentScrollPosition > PrvScrollPosition)
            {
                await stkHeader.TranslateTo(0, -50, 70);
                await stkfooterBar.TranslateTo(0, 50, 70);
            }
            else if(((ScrollView)sender).ContentSize.Height < e.ScrollY + 600)
            {
                await stkHeader.TranslateTo(0, -50, 70);
                await stkfooterBar.TranslateTo(0,50, 70);
            }
            else if (PrvScrollPosition > CurrentScrollPosition)
            {
                await stkHeader.TranslateTo(0, 0, 70);
                await stkfooterBar.TranslateTo(0, 0, 70);
            }



            // The extra 100 means the offset must pass the last one by more than 100 to count as
            // scrolling down. Smaller moves fall through to the later branches, where a move of 30
            // from 60 to 90 shows the bars because 160 > 90.
            PrvScrollPosition = CurrentScrollPosition + 100;

        }


        /// <summary>
        /// The footer handlers share one pattern. If no footer tap has been taken since the page
        /// appeared, the handler sets the flag, logs an "App Footer" event whose label need not
        /// match the handler's name, and pushes the target page. The flag is not cleared here, so
        /// later footer taps are ignored until OnAppearing runs.
        /// </summary>
        void StkHome_Click(object sender, EventArgs e)
        {
            if (isFooterClick == false)
            {
                isFooterClick = true;
                #region "Track GA"
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Home");
                }
                catch
                {

                }
                #endregion

                try
                {
                    Navigation.PushAsync(new HomePage(""));
                }
                catch (Exception ex)
                {
                }
            }
        }
        /// <summary>
        /// Logged as Videos and pushes the Videos page. This push is awaited, so an exception from
        /// it reaches the catch below.
        /// </summary>
        async void StkTrending_Click(object sender, EventArgs e)
        {

            if (isFooterClick == false)
            {
                isFooterClick = true;
                #region "Track GA"
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Videos");
                }
                catch
                {

                }
                #endregion
                try
                {

                    await this.Navigation.PushAsync(new Videos("footer_"));
                }
                catch (Exception ex)
                {
                }
            }
        }
        /// <summary>
        /// Logged as States; pushes a CategoryPage with fixed arguments.
        /// </summary>
        void AddPost_Click(object sender, EventArgs e)
        {
            if (isFooterClick == false)
            {
                isFooterClick = true;
                #region "Track GA"
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "States");
                }
                catch
                {

                }
                #endregion
                try
                {

                    Navigation.PushAsync(new CategoryPage("राज्य", false, "119", "state-news", "footer_"));
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Logged as E-Paper; pushes a WebViewPage with an empty argument.
        /// </summary>
        void Notification_Click(object sender, EventArgs e)
        {
            if (isFooterClick == false)
            {
                isFooterClick = true;
                #region "Track GA"
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "E-Paper");
                }
                catch
                {

                }
                #endregion
                try
                {
                    Navigation.PushAsync(new WebViewPage(""));
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Logged as Live TV; pushes the LiveTV page.
        /// </summary>
        void UserProfile_Click(object sender, EventArgs e)
        {
            if (isFooterClick == false)
            {
                isFooterClick = true;
                #region "Track GA"
                try
                {
                    DependencyService.Get<IGTManager>().Track_App_Event("App Footer", "Live TV");
                }
                catch
                {

                }
                #endregion
                try
                {
                    Navigation.PushAsync(new LiveTV());
                }
                catch (Exception ex)
                {
                }
            }
        }
        /// <summary>
        /// Not guarded by isFooterClick, so the side menu opens on every tap. Setting IsPresented
        /// on the app's MasterDetailPage shows its master pane. If MainPage is of another type, the
        /// cast throws and the catch drops the exception.
        /// </summary>
        void LeftMenu_Click(object sender, EventArgs e)
        {
            #region "Track GA"
            try
            {
                DependencyService.Get<IGTManager>().Track_App_Event("App_Header_List", "Left Navigation");
            }
            catch
            {

            }
            #endregion
            try
            {
                ((MasterDetailPage)(Application.Current).MainPage).IsPresented = true;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Builds the page once as a Grid with no rows or columns set, so its four children share
        /// one cell and are drawn in order. The content comes first, then the spinner over it, then
        /// the header pinned to the top and the footer bar pinned to the bottom over both. It also
        /// assigns the header, footer, spinner and notice fields along the way.
        /// </summary>
        Grid pageContent()
        {
            ExtendedButton btnDismiss;
            Grid mainGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                Children = {
                    new StackLayout {
                        Padding = new Thickness(0),
                        Spacing=0,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Children = {
                            stkMainView
                        }
                    },
                    //for buffering
                    (prgHomeSlider = new StackLayout {
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        BackgroundColor = Color.FromHex("eeeeee"),
                        Children = {
                            new ActivityIndicator {
                                HorizontalOptions = LayoutOptions.CenterAndExpand,
                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                IsVisible=true,
                                IsRunning = true,
                                Color = Color.FromHex("132437")
                            }
                        }
                    }),
                    //for header
                    (stkHeaderMain = new StackLayout {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.Start,
                        Spacing=0,
                        Children = {
                            (stkHeader = new StackLayout {
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.Start,
                                HeightRequest=55,
                                BackgroundColor = Color.FromHex("132437")
                           })
                        }
                    }),
                    //for bottombar and footerbar
                    (stkfooterBar = new StackLayout {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.End,
                        Spacing=0,
                        Children = {
                            new StackLayout {
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.End,
                                BackgroundColor = Color.FromHex("eeeeee")
                            },
                            (stkNoInternet = new StackLayout{
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.End,
                                Orientation = StackOrientation.Horizontal,
                                IsVisible=false,
                                BackgroundColor = Color.FromHex("000000"),
                                Padding = new Thickness(10.0, 0.0, 10.0, 0.0),
                                Children = {
                                    new StackLayout{
                                        HorizontalOptions=LayoutOptions.StartAndExpand,
                                        VerticalOptions=LayoutOptions.CenterAndExpand,
                                        Children = {
                                            (txtNoInternet = new ExtendedLabel {
                                                HorizontalOptions = LayoutOptions.StartAndExpand,
                                                VerticalOptions = LayoutOptions.FillAndExpand,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                FontFamily = "Montserrat-Regular",
                                                FontSize = 12,
                                                TextColor = Color.FromHex("FFF")
                                            })
                                        }
                                    },
                                    (btnDismiss = new ExtendedButton {
                                        HorizontalOptions = LayoutOptions.End,
                                        VerticalOptions = LayoutOptions.FillAndExpand,
                                        Text = "Dismiss",
                                        BackgroundColor=Color.Transparent,
                                        TextColor=Color.FromHex("FFF"),
                                        FontFamily = "Montserrat-Regular"
                                    })
                                }
                            }),
                            (stkBottomBar = new StackLayout {
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.End,
                                BackgroundColor = Color.FromHex("132437"),
                                HeightRequest=45
                            })
                        }
                    })
                }
            };
            // Wired only after the initializer, because btnDismiss is assigned inside it.
            btnDismiss.Clicked += btn_DismissNoInternet;
            return mainGrid;
        }
        #endregion "Functions"
        /// <summary>
        /// stkNoInternet starts hidden, and this handler only ever hides it.
        /// </summary>
        void btn_DismissNoInternet(object sender, EventArgs e) {
            stkNoInternet.IsVisible = false;
        }       
    }
}
