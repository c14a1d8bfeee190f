/*
 * Builds reusable Xamarin.Forms header and menu bars, and each method returns a new StackLayout
 * for a page to place at its top. Header lays out a three-column grid: a menu or back icon on the
 * left, a title or logo in the centre, and a horizontal row of optional action icons on the right.
 * Which icons appear depends on which handlers are passed in. Page names, the title text, app-wide
 * flags on ServerAPIConfig and CommonFunctions, and the session bookmark store also shape the
 * result. LocalHeaderMenu and LatestMenu build horizontally scrolling rows of buttons that forward
 * clicks to the caller's handlers. Every method catches all exceptions and still returns its outer
 * StackLayout, which may then be empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CalriNor;
using CalriNor.Controls;
using FFImageLoading.Forms;
using CalriNor.Interface;
using System.Net.Http;
using Newtonsoft.Json;

using CalriNor.Model;


namespace CalriNor.Common
{
	public partial class CardsLibrary : ContentPage
	{
		/// <summary>
		/// The constructor does nothing, so the builder methods can be called on an instance
		/// without any setup.
		/// </summary>
		public CardsLibrary()
		{
		}
		/// <summary>
		/// Only LeftMenu_Click is required, and each of the other handlers adds its icon only when
		/// it is non-null. If anything inside throws, the catch returns the 55-high bar without its
		/// grid.
		/// </summary>
		public StackLayout Header(string pageTitle, string PageName, bool isBackArrow, EventHandler LeftMenu_Click, EventHandler MyPatrika_Click = null, EventHandler BtnShare_Click = null, EventHandler BtnBookMarkImage_Click = null, bool isBookmarkDetail = false)
		{
			StackLayout stkMain = new StackLayout
			{
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 55,
				BackgroundColor = Color.FromHex("#132437"),
			};
			try
			{
				// A null title becomes "" so the Trim and ToLower calls below are safe.
				// realPageTitle keeps the unedited text for the later checks, while pageTitle has
				// "StoryDetails" removed: "StoryDetailsWorld" becomes "World".
				string realPageTitle = string.IsNullOrEmpty(pageTitle) ? "" : pageTitle;
				pageTitle = realPageTitle.Replace("StoryDetails", "");
				Grid grdHaeder = new Grid
				{
					BackgroundColor = Color.Transparent,
					VerticalOptions = LayoutOptions.Center
				};

				// col02 is declared outside both branches so the share branch can later widen it
				// to 150 for story, horoscope and bookmark pages.
				ColumnDefinition col02;
				// These page names get auto-sized side columns. Every other page gets fixed
				// 90-wide side columns, which keeps the title centred whatever the icons measure.
				if (PageName == "CategoryListing" || PageName == "TopicDetails" || PageName == "Author" || PageName == "CategoryListing" || PageName == "LocationPage")
				{
					ColumnDefinition col00 = new ColumnDefinition { Width = GridLength.Auto };
					ColumnDefinition col01 = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) };
					col02 = new ColumnDefinition { Width = GridLength.Auto };
					grdHaeder.ColumnDefinitions.Add(col00);
					grdHaeder.ColumnDefinitions.Add(col01);
					grdHaeder.ColumnDefinitions.Add(col02);

				}
				else
				{
					ColumnDefinition col00 = new ColumnDefinition { Width = new GridLength(90, GridUnitType.Absolute) };
					ColumnDefinition col01 = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) };
					col02 = new ColumnDefinition { Width = new GridLength(90, GridUnitType.Absolute) };
					grdHaeder.ColumnDefinitions.Add(col00);
					grdHaeder.ColumnDefinitions.Add(col01);
					grdHaeder.ColumnDefinitions.Add(col02);
				}
				

				// All content goes into row 0, so the 10-high second row is only empty space below
				// it.
				RowDefinition row01 = new RowDefinition { Height = 45 };
				RowDefinition row02 = new RowDefinition { Height = 10 };
				grdHaeder.RowDefinitions.Add(row01);
				grdHaeder.RowDefinitions.Add(row02);
				StackLayout stkLeftMenu = new StackLayout
				{
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					Padding = new Thickness(0, 0, 0, 0)
				};
				StackLayout stkLeftMenuMain = new StackLayout
				{
					Padding = new Thickness(10, 0, 0, 0),
					BackgroundColor = Color.Transparent,
					HeightRequest = 45,
					WidthRequest = 45,
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					Margin = Device.OnPlatform(new Thickness(0, 0, 0, 0), new Thickness(10, 0, 0, 0), new Thickness(0)),
				};
				string Left_Icon = Controls.Icon.icon_menu;
				// A back arrow replaces the menu icon, but the tap still raises the same
				// LeftMenu_Click handler, so the caller decides what the tap does.
				if (isBackArrow)
				{
					Left_Icon = Controls.Icon.left_arrow;
				}
				int size = Device.OnPlatform<int>(18, 20, 0);
				FontAwesomeLabel lblCross = new FontAwesomeLabel
				{
					Text = Left_Icon,
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					FontSize = Device.OnPlatform<int>(18, 20, 0),
					WidthRequest = 50,
					TextColor = Color.White,
					FontFamily = "fontello"

				};
				// The tap is attached to the 45x45 container rather than the label, so taps on the
				// padding around the icon count too.
				TapGestureRecognizer leftMenuTap = new TapGestureRecognizer();
				leftMenuTap.Tapped += LeftMenu_Click;
				stkLeftMenuMain.GestureRecognizers.Add(leftMenuTap);
				stkLeftMenuMain.Children.Add(lblCross);
				stkLeftMenu.Children.Add(stkLeftMenuMain);

				StackLayout stkCenter = new StackLayout
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
				};
				// A title of exactly "StoryDetails" or "banner", ignoring case and surrounding
				// spaces, is blanked. The label is still shown below because the check there uses
				// realPageTitle, so these pages get an empty title instead of the logo.
				if (realPageTitle.Trim().ToLower() == "StoryDetails".Trim().ToLower() || realPageTitle.Trim().ToLower() == "banner".Trim().ToLower())
				{
					pageTitle = "";
				}
				ExtendedLabel lblLogo = new ExtendedLabel
				{
					FontFamily = "Montserrat-Bold",
					HorizontalOptions = LayoutOptions.Center,
					Text = pageTitle,
					LineBreakMode = LineBreakMode.TailTruncation,
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.Center,
					TextColor = Color.FromHex("fff"),
					FontAttributes = FontAttributes.Bold,
					FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(ExtendedLabel)),
					Margin = Device.OnPlatform(new Thickness(0), new Thickness(0, -10, 0, 0), new Thickness(0))
				};
				FontAwesomeLabel lbllogoImg = new FontAwesomeLabel
				{
					Text = Controls.Icon.logo_with_text,
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					FontSize = 25,
					TextColor = Color.White,
					FontFamily = "fontello"
				};
				// With a whitespace-only or missing title, the logo icon is shown instead, except
				// on BookmarkDetail, where the centre stays empty.
				if (!string.IsNullOrWhiteSpace(realPageTitle))
				{
					stkCenter.Children.Add(lblLogo);
				}
				else
				{
					if (PageName.Trim().ToLower() != "BookmarkDetail".Trim().ToLower())
					{
						stkCenter.Children.Add(lbllogoImg);
					}
				}

				StackLayout stkRight = new StackLayout
				{
					HorizontalOptions = LayoutOptions.EndAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
				};
				StackLayout stkRightChild1 = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.EndAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					Spacing = 1,
					Padding = new Thickness(0, 0, 10, 0)
				};
				StackLayout stkRightChild2 = new StackLayout
				{
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					WidthRequest = 40,
					Padding = new Thickness(0)
				};
				// The icon for the MyPatrika_Click action defaults to location. It switches to a
				// video-add or photo-add icon when the edited title is "videos" or "photos" in any
				// case.
				string My_Patrika_Icon = Controls.Icon.location;
				if (pageTitle.Trim().ToLower() == "VIDEOS".Trim().ToLower())
				{
					My_Patrika_Icon = Controls.Icon.video_add;
				}
				if (pageTitle.Trim().ToLower() == "PHOTOS".Trim().ToLower())
				{
					My_Patrika_Icon = Controls.Icon.photo_add;
				}
				if (MyPatrika_Click != null)
				{
					FontAwesomeLabel lbl_my_Patrika = new FontAwesomeLabel
					{
						Text = My_Patrika_Icon,
						HorizontalOptions = LayoutOptions.End,
						VerticalOptions = LayoutOptions.CenterAndExpand,
						FontSize = 20,
						TextColor = Color.White,
						FontFamily = "fontello"
					};
					// The handler is wrapped in a Command so it receives the label as sender and
					// EventArgs.Empty.
					lbl_my_Patrika.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { MyPatrika_Click(lbl_my_Patrika, EventArgs.Empty); }) });
					stkRightChild2.Children.Add(lbl_my_Patrika);
					stkRightChild1.Children.Add(stkRightChild2);
				}
				if (BtnShare_Click != null)
				{
					StackLayout stkShare = new StackLayout
					{
						HorizontalOptions = LayoutOptions.End,
						VerticalOptions = LayoutOptions.CenterAndExpand,
						WidthRequest = 45,
						HeightRequest = 45,
						Padding = new Thickness(0)
					};
					// Search is the default icon. Story-detail titles, HoroscopePage and
					// BookmarkDetail swap it for a share icon in a different font family and widen
					// the right column to 150.
					string Search_Share_Icon = Controls.Icon.search_icon;
					FontAwesomeLabel lblSearchIcon = new FontAwesomeLabel
					{
						Text = Search_Share_Icon,
						HorizontalOptions = LayoutOptions.End,
						VerticalOptions = LayoutOptions.CenterAndExpand,
						FontSize = 20,
						TextColor = Color.White,
						Opacity = 0.8,
						FontFamily = "fontello"
					};

					if (realPageTitle.Trim().ToLower().Contains("storydetails".Trim().ToLower()) || PageName.Trim().ToLower() == "HoroscopePage".Trim().ToLower() || PageName.Trim().ToLower() == "BookmarkDetail".Trim().ToLower())
					{
						Search_Share_Icon = Controls.Icon.share_header;
						col02.Width = new GridLength(150, GridUnitType.Absolute);
						lblSearchIcon = new FontAwesomeLabel
						{
							Text = Search_Share_Icon,
							HorizontalOptions = LayoutOptions.End,
							VerticalOptions = LayoutOptions.CenterAndExpand,
							FontSize = 20,
							TextColor = Color.White,
							Opacity = 0.8,
							FontFamily = "patrikafont"
						};
					}
					// The tap stays on the 45x45 container even when no icon is added below, and
					// the container is always added to the row. That tap area stays active whether
					// or not the icon is visible.
					stkShare.GestureRecognizers.Add(new TapGestureRecognizer
					{
						Command = new Command(() => { BtnShare_Click(stkShare, EventArgs.Empty); })
					});
					try
					{
						// On TopicTagDetails the icon appears only as a share icon, and only when
						// the string flag for the current CommonFunctions.TagPage ("tags" or
						// "topics") equals "true". The flags are compared as text, so "True" does
						// not match. Every other page always gets the icon.
						if (PageName == "TopicTagDetails")
						{
							if (ServerAPIConfig.isTagDetailShare == "true" && Search_Share_Icon == Controls.Icon.share_header && CommonFunctions.TagPage == "tags")
							{
								stkShare.Children.Add(lblSearchIcon);
							}
							if (ServerAPIConfig.isTopicDetailShare == "true" && Search_Share_Icon == Controls.Icon.share_header && CommonFunctions.TagPage == "topics")
							{
								stkShare.Children.Add(lblSearchIcon);
							}
						}
						else
						{
							stkShare.Children.Add(lblSearchIcon);
						}
					}
					catch
					{
					}
					stkRightChild1.Children.Add(stkShare);
				}
				StackLayout stkRightChild3 = new StackLayout
				{
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					WidthRequest = 40,
					Padding = new Thickness(0)
				};
				string bookmarked_icon = Controls.Icon.detail_bookmark;
				Color bookmarked_icon_color = Color.White;
				// On a bookmark detail page the icon stays white. Elsewhere it gets the other
				// colour when the current CommonFunctions.sStorySlug exists in the session store
				// under "BookMarkFolder"/"BookMark". An empty slug or any store failure leaves it
				// white.
				if (!isBookmarkDetail)
				{
					try
					{
						if (!string.IsNullOrWhiteSpace(CommonFunctions.sStorySlug))
						{
							if (!DependencyService.Get<ISessionService>().IsExist("BookMarkFolder", "BookMark", CommonFunctions.sStorySlug))
							{
								bookmarked_icon = Controls.Icon.detail_bookmark;
								bookmarked_icon_color = Color.White;
							}
							else
							{
								bookmarked_icon = Controls.Icon.detail_bookmark;
								bookmarked_icon_color = Color.FromHex("03a1d2");
							}
						}
					}
					catch
					{
					}
				}
				FontAwesomeLabel lblBookmarkIcon = new FontAwesomeLabel
				{
					Text = bookmarked_icon,
					HorizontalOptions = LayoutOptions.End,
					FontSize = Device.OnPlatform<int>(18, 20, 0),
					TextColor = bookmarked_icon_color,
					FontFamily = "fontello"
				};
				// The lambda reads BtnBookMarkImage_Click only at tap time. The label is placed on
				// screen only when that handler is non-null.
				lblBookmarkIcon.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { BtnBookMarkImage_Click(lblBookmarkIcon, EventArgs.Empty); }) });
				stkRightChild3.Children.Add(lblBookmarkIcon);
				if (BtnBookMarkImage_Click != null)
				{
					stkRightChild1.Children.Add(stkRightChild3);
				}

				// The right-hand row holds, in order, the MyPatrika_Click icon, the share or
				// search icon and the bookmark icon, each one only when its handler was given.
				stkRight.Children.Add(stkRightChild1);

				grdHaeder.Children.Add(stkLeftMenu, 0, 0);
				grdHaeder.Children.Add(stkCenter, 1, 0);
				grdHaeder.Children.Add(stkRight, 2, 0);

				// Device.OnPlatform takes the values in iOS, Android, WinPhone order, so each
				// platform gets its own top and bottom padding.
				grdHaeder.Padding = Device.OnPlatform(new Thickness(10, 15, 0, 10), new Thickness(0, 8, 0, 5), new Thickness(0, 10, 0, 10));

				stkMain.Children.Add(grdHaeder);
			}
			catch
			{

			}
			return stkMain;
		}
		/// <summary>
		/// Builds a two-button bar of NEARBY and BROWSE in a horizontal scroll view. Each button's
		/// Clicked event goes straight to the matching handler, so the handlers receive the button
		/// as sender.
		/// </summary>
		public StackLayout LocalHeaderMenu(EventHandler btnNearBy_Click, EventHandler btnBrowse_Click)
		{
			StackLayout stkMain = new StackLayout
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(0, 0, 0, 0),
				BackgroundColor = Color.FromHex("172e45"),
			};
			try
			{
				var scrollView = new ExtendedScrollView
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
					Orientation = ScrollOrientation.Horizontal,
					BackgroundColor = Color.Transparent
				};
				StackLayout HeaderMenu = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.StartAndExpand,
					Padding = new Thickness(0, 0, 0, 0),
					BackgroundColor = Color.FromHex("172e45")
				};
				ExtendedButton btnNearby = new ExtendedButton
				{
					BackgroundColor = Color.Transparent,
					FontFamily = "Montserrat-Regular",
					FontAttributes = FontAttributes.None,
					Margin = new Thickness(0),
					Text = "NEARBY",
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
				};
				// Android uses the Small named size and every other platform uses Medium. Both
				// sizes are measured against ExtendedLabel.
				if (Device.OS == TargetPlatform.Android)
				{
					btnNearby.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(ExtendedLabel));
				}
				else
				{
					btnNearby.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(ExtendedLabel));
				}
				btnNearby.Clicked += btnNearBy_Click;
				btnNearby.TextColor = Color.FromHex("#fff");
				HeaderMenu.Children.Add(btnNearby);
				ExtendedButton btnBrowse = new ExtendedButton
				{
					BackgroundColor = Color.Transparent,
					FontFamily = "Montserrat-Regular",
					FontAttributes = FontAttributes.None,
					Margin = new Thickness(0),
					Text = "BROWSE",
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
				};
				if (Device.OS == TargetPlatform.Android)
				{
					btnBrowse.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(ExtendedLabel));
				}
				else
				{
					btnBrowse.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(ExtendedLabel));
				}
				btnBrowse.Clicked += btnBrowse_Click;
				// BROWSE is given a different text colour from NEARBY, and neither colour is
				// changed again here after a click.
				btnBrowse.TextColor = Color.FromHex("#a7acb2");
				HeaderMenu.Children.Add(btnBrowse);
				scrollView.Content = HeaderMenu;
				stkMain.Children.Add(scrollView);

			}
			catch
			{

			}

			return stkMain;
		}

		/// <summary>
		/// Creates one button per MainMenuModel in list order, all wired to the same
		/// btnMenu_Clicked handler.
		/// </summary>
		public StackLayout LatestMenu(EventHandler btnMenu_Clicked, List<MainMenuModel> listMenu)
		{
			StackLayout stkMain = new StackLayout
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(0),
				BackgroundColor = Color.FromHex("172e45"),
			};
			try
			{
				var scrollView = new ExtendedScrollView
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
					Orientation = ScrollOrientation.Horizontal,
					BackgroundColor = Color.Transparent
				};
				StackLayout HeaderMenu = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Spacing = 10,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					Padding = Device.OnPlatform(new Thickness(10, 5, 0, 0), new Thickness(0), new Thickness(0)),
					BackgroundColor = Color.FromHex("172e45"),
				};

				// A null listMenu, or any item whose name is null, throws and is caught. Because
				// the scroll view is attached only after the loop, the result is then an empty bar
				// rather than a partial one.
				foreach (MainMenuModel objModel in listMenu)
				{
					StackLayout stkMenuItem = new StackLayout
					{
						HorizontalOptions = LayoutOptions.Start,
						VerticalOptions = LayoutOptions.Center,
					};
					// Both BindingContext and CommandParameter hold the model. The shared handler
					// can therefore tell which item was tapped by reading either property from the
					// sender button.
					ExtendedButton objbtn = new ExtendedButton
					{
						ButtonAutoSize = "1",
						BindingContext = objModel,
						HeightRequest = 22,
						Margin = new Thickness(0, 5, 0, 0),
						BackgroundColor = Color.Transparent,
						FontFamily = "Montserrat-Regular",
						FontAttributes = FontAttributes.Bold,
						Text = objModel.name.ToUpper(),
						CommandParameter = objModel,
						HorizontalOptions = LayoutOptions.FillAndExpand,
						VerticalOptions = LayoutOptions.Center,
					};
					if (Device.OS == TargetPlatform.Android)
					{
						objbtn.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(ExtendedButton));
					}
					else
					{
						objbtn.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(ExtendedButton));
					}
					objbtn.Clicked += btnMenu_Clicked;
					objbtn.TextColor = Color.FromHex("#a7acb2");
					// A transparent strip 2 high sits under each button inside its item stack, so
					// every item has the same height.
					BoxView oview = new BoxView()
					{
						HeightRequest = 2,
						BackgroundColor = Color.Transparent
					};
					stkMenuItem.Children.Add(objbtn);
					stkMenuItem.Children.Add(oview);
					HeaderMenu.Children.Add(stkMenuItem);
				}
				// The scroll view is added only after every item is built, which is why a failure
				// during the loop leaves stkMain with no children.
				scrollView.Content = HeaderMenu;
				stkMain.Children.Add(scrollView);
			}
			catch
			{

			}

			return stkMain;
		}
	
		
		}
}
