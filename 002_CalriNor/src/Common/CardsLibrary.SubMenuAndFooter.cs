/*
 * Builds two Xamarin.Forms view trees for a page: a horizontally scrolling row of text buttons
 * made from a list of menu models, and a five-column footer bar of icon tabs. Each method creates
 * its outer StackLayout first and fills it inside a try block; any exception is caught and
 * discarded, so the caller still receives that outer layout. Children are attached to it only at
 * the end, so after a failure it is an empty colored strip. In the footer, a null handler marks
 * the current tab: it gets the active glyph in blue and no tap recognizer, while every non-null
 * handler gets a grey inactive glyph wired to it. Neither method keeps state between calls, and
 * each call returns a new tree.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;

using CalriNor.Model;
using CalriNor.Controls;

namespace CalriNor.Common
{
    public partial class CardsLibrary : ContentPage
    {
        /// <summary>
        /// All buttons share the single btnMenu_Clicked handler, so the handler tells items apart
        /// through the sender's CommandParameter or BindingContext, both of which are set to that
        /// item's model. An empty list yields a scroll view holding an empty row. A null list makes
        /// the foreach throw, and the caught exception leaves only the bare background layout.
        /// </summary>
        public StackLayout SubMenu(EventHandler btnMenu_Clicked, List<SubMenuModel> listMenu)
        {
            StackLayout SubMenuStackLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                BackgroundColor = Color.FromHex("172e45")
            };

            try
            {
                // The scroll orientation is horizontal so that a row of items wider than the
                // screen can be swiped instead of being clipped.
                ExtendedScrollView scrollView = new ExtendedScrollView
                {
                    HorizontalOptions=LayoutOptions.FillAndExpand,
                    VerticalOptions=LayoutOptions.FillAndExpand,
                    Orientation=ScrollOrientation.Horizontal,
                    BackgroundColor=Color.Transparent,
                };

                // Device.OnPlatform takes its values in iOS, Android, WinPhone order. Only iOS
                // gets an inset, 10 on the left and 5 on top; the other platforms get none.
                StackLayout menuStack = new StackLayout
                {
                    Orientation=StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Spacing = 5,
                    HorizontalOptions= LayoutOptions.FillAndExpand,
                    Padding = Device.OnPlatform(new Thickness(10, 5, 00, 0), new Thickness(0), new Thickness(0)),
                    BackgroundColor=Color.FromHex("172e45"),
                };
                // This replaces the Spacing of 5 set in the initializer just above, so the
                // effective gap is 10 on iOS and 0 elsewhere.
                menuStack.Spacing = Device.OS == TargetPlatform.iOS ? 10 : 0;

                foreach (SubMenuModel menu in listMenu)
                {
                    StackLayout itemStack = new StackLayout()
                    {
                        HorizontalOptions=LayoutOptions.Start,
                        VerticalOptions= LayoutOptions.Center,
                    };

                    // The label text is the model's name in upper case. A null name makes ToUpper
                    // throw, and because the scroll view is attached only after the loop, the
                    // whole menu is then lost, not just that item.
                    ExtendedButton menuButton = new ExtendedButton
                    {
                        ButtonAutoSize="1",
                        BindingContext=menu,
                        HeightRequest=22,
                        Margin=new Thickness(0,5,0,0),
                        BackgroundColor=Color.Transparent,
                        FontFamily= "Montserrat-Regular",
                        FontAttributes=FontAttributes.Bold,
                        Text=menu.name.ToUpper(),
                        CommandParameter=menu,
                        HorizontalOptions=LayoutOptions.Fill,
                        VerticalOptions=LayoutOptions.Center,
                    };
                    // The size is looked up by the named-size table for ExtendedLabel, not for the
                    // button type. It is Micro on iOS and Small on the other platforms.
                    menuButton.FontSize = Device.OS==TargetPlatform.iOS?Device.GetNamedSize(NamedSize.Micro,typeof(ExtendedLabel)):Device.GetNamedSize(NamedSize.Small,typeof(ExtendedLabel));
                    // The subscription is made on a newly created button, so calling SubMenu again
                    // with the same handler does not add a second subscription to an earlier
                    // button.
                    menuButton.Clicked += btnMenu_Clicked;
                    menuButton.TextColor = Color.FromHex("#a7acb2");

                    // The underline is transparent as built, so it only reserves 2 units of height
                    // under each button. It is the second child of its item stack, directly below
                    // the button.
                    BoxView underline = new BoxView()
                    {
                        HeightRequest=2,
                        BackgroundColor=Color.Transparent,
                    };

                    itemStack.Children.Add(menuButton);
                    itemStack.Children.Add(underline);
                    menuStack.Children.Add(itemStack);
                }

                scrollView.Content = menuStack;
                SubMenuStackLayout.Children.Add(scrollView);
            }
            catch
            {
            }

            return SubMenuStackLayout;
        }

        /// <summary>
        /// The five handlers map, in argument order, to grid columns 0 to 4. For example, passing
        /// null only for StkTrending_Click shows the trending tab as active and leaves the other
        /// four tappable.
        /// </summary>
        public StackLayout FooterMenu1(EventHandler StkHome_Click, EventHandler StkTrending_Click, EventHandler AddPost_Click, EventHandler UserProfile_Click, EventHandler Notification_Click)
        {
            // The height of 45 matches the single 45-unit grid row defined below.
            StackLayout FooterStackLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 45,
                Padding = new Thickness(0,2,0,0),
                BackgroundColor = Color.FromHex("#132437")
            };

            try
            {
                StackLayout innerStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(10, 0, 0, 0),
                };

                // Five equal star columns give each tab one fifth of the width that remains after
                // innerStack's 10-unit left padding.
                Grid footerGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)},
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)},
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)},
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)},
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)}
                    },
                    RowDefinitions =
                    {
                        new RowDefinition {Height= new GridLength(45)}
                    },
                };

                // OnPlatform again runs in iOS, Android, WinPhone order: icons are 35 on iOS, 40
                // on Android and 0 on the remaining platform.
                double iconSize = Device.OnPlatform(35, 40, 0);

                StackLayout homeStack = new StackLayout
                {
                    VerticalOptions=LayoutOptions.CenterAndExpand,
                };
                FontAwesomeLabel homeLabel = new FontAwesomeLabel
                {
                    FontSize=iconSize,
                    FontFamily="fontello",
                };
                // With a handler, the tab shows the inactive glyph in grey and is tappable;
                // without one, it shows the active glyph in blue and taps do nothing. The next
                // three tabs repeat this pattern.
                if (StkHome_Click != null)
                {
                    homeLabel.Text = Controls.Icon.home_deactive;
                    homeLabel.TextColor = Color.FromHex("77818c");
                    TapGestureRecognizer homeTap = new TapGestureRecognizer();
                    homeTap.Tapped += StkHome_Click;
                    homeLabel.GestureRecognizers.Add(homeTap);
                }
                else
                {
                    homeLabel.Text = Controls.Icon.home_active;
                    homeLabel.TextColor = Color.FromHex("03a1d2");
                }
                homeStack.Children.Add(homeLabel);
                footerGrid.Children.Add(homeStack, 0, 0);

                StackLayout trendingStack = new StackLayout
                {
                    VerticalOptions=LayoutOptions.CenterAndExpand,
                };
                // This tab and the add-post tab use the patrikafont family, while home, profile
                // and notification use fontello. The Icon constant shown in each label is drawn
                // with the family assigned to that label.
                FontAwesomeLabel trendingLabel = new FontAwesomeLabel
                {
                    FontSize=iconSize,
                    FontFamily="patrikafont",
                };
                if (StkTrending_Click != null)
                {
                    trendingLabel.Text = Controls.Icon.video_footer;
                    trendingLabel.TextColor = Color.FromHex("77818c");
                    TapGestureRecognizer trendingTap = new TapGestureRecognizer();
                    trendingTap.Tapped += StkTrending_Click;
                    trendingLabel.GestureRecognizers.Add(trendingTap);
                }
                else
                {
                    trendingLabel.Text = Controls.Icon.video_active_footer;
                    trendingLabel.TextColor = Color.FromHex("03a1d2");
                }
                trendingStack.Children.Add(trendingLabel);
                footerGrid.Children.Add(trendingStack, 1, 0);

                // The third column is driven by AddPost_Click, but its glyphs are the state_footer
                // icons.
                StackLayout addPostStack = new StackLayout
                {
                    VerticalOptions=LayoutOptions.CenterAndExpand,
                };
                FontAwesomeLabel addPostLabel = new FontAwesomeLabel
                {
                    FontSize=iconSize,
                    FontFamily="patrikafont",
                };
                if (AddPost_Click != null)
                {
                    addPostLabel.Text = Controls.Icon.state_footer;
                    addPostLabel.TextColor = Color.FromHex("77818c");
                    TapGestureRecognizer addPostTap = new TapGestureRecognizer();
                    addPostTap.Tapped += AddPost_Click;
                    addPostLabel.GestureRecognizers.Add(addPostTap);
                }
                else
                {
                    addPostLabel.Text = Controls.Icon.state_active_footer;
                    addPostLabel.TextColor = Color.FromHex("03a1d2");
                }
                addPostStack.Children.Add(addPostLabel);
                footerGrid.Children.Add(addPostStack, 2, 0);

                StackLayout profileStack = new StackLayout
                {
                    VerticalOptions=LayoutOptions.CenterAndExpand,
                };
                Grid profileGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                };
                // The badge starts hidden, and its label gets no text here; nothing in this method
                // changes either. Its 22-unit left padding pushes the image and label to the right
                // of the badge's own box.
                Grid countGrid = new Grid
                {
                    IsVisible= false,
                    HeightRequest = 20,
                    WidthRequest = 20,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(22, 0, 0, 0),
                };
                Image countImage = new Image
                {
                    Source="count_activity.png",
                    Aspect=Aspect.AspectFill,
                };
                ExtendedLabel countLabel = new ExtendedLabel
                {
                    VerticalOptions=LayoutOptions.Center,
                    HorizontalOptions=LayoutOptions.Center,
                    LineBreakMode=LineBreakMode.WordWrap,
                    FontFamily= "Montserrat-Regular",
                    TextColor=Color.FromHex("#FFF"),
                };
                // This uses the same platform font rule as the submenu buttons: Micro on iOS,
                // Small elsewhere.
                countLabel.FontSize = Device.OS==TargetPlatform.iOS?Device.GetNamedSize(NamedSize.Micro,typeof(ExtendedLabel)):Device.GetNamedSize(NamedSize.Small,typeof(ExtendedLabel));
                countGrid.Children.Add(countImage);
                countGrid.Children.Add(countLabel);

                FontAwesomeLabel profileLabel = new FontAwesomeLabel
                {
                    FontSize=iconSize,
                    FontFamily="fontello",
                };
                // The profile column is driven by UserProfile_Click, but its glyphs are the
                // live_tv icons.
                if (UserProfile_Click != null)
                {
                    profileLabel.Text = Controls.Icon.live_tv_deactive;
                    profileLabel.TextColor = Color.FromHex("77818c");
                    TapGestureRecognizer profileTap = new TapGestureRecognizer();
                    profileTap.Tapped += UserProfile_Click;
                    profileLabel.GestureRecognizers.Add(profileTap);
                }
                else
                {
                    profileLabel.Text = Controls.Icon.live_tv_active;
                    profileLabel.TextColor = Color.FromHex("03a1d2");
                }
                // The badge and the icon share the single cell of profileGrid. The badge is added
                // first, so the icon is drawn over it in that cell.
                profileGrid.Children.Add(countGrid);
                profileGrid.Children.Add(profileLabel);
                profileStack.Children.Add(profileGrid);
                footerGrid.Children.Add(profileStack, 3, 0);

                StackLayout notificationStack = new StackLayout
                {
                    VerticalOptions=LayoutOptions.CenterAndExpand,
                };
                FontAwesomeLabel notificationLabel = new FontAwesomeLabel
                {
                    FontSize=iconSize,
                    FontFamily="fontello",
                };
                // The notification column is driven by Notification_Click, but its glyphs are the
                // epaper icons.
                if (Notification_Click != null)
                {
                    notificationLabel.Text = Controls.Icon.epaper_deactive;
                    notificationLabel.TextColor = Color.FromHex("77818c");
                    TapGestureRecognizer notificationTap = new TapGestureRecognizer();
                    notificationTap.Tapped += Notification_Click;
                    notificationLabel.GestureRecognizers.Add(notificationTap);
                }
                else
                {
                    notificationLabel.Text = Controls.Icon.epaper_active;
                    notificationLabel.TextColor = Color.FromHex("03a1d2");
                }
                notificationStack.Children.Add(notificationLabel);
                footerGrid.Children.Add(notificationStack, 4, 0);

                // The finished grid reaches the returned layout only here. An exception in any
                // earlier step therefore leaves the footer as an empty 45-unit bar.
                innerStack.Children.Add(footerGrid);
                FooterStackLayout.Children.Add(innerStack);
            }
            catch
            {
            }

            return FooterStackLayout;
        }
    }
}
