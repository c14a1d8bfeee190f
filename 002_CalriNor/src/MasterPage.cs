/*
 * Builds the app's split-view shell, with a MenuPage as the drawer and a navigation page holding
 * the current content. Taps on menu group headers and sub-menu rows arrive as events carrying the
 * tapped view, and that view's BindingContext holds a MenuItem or SubMenuModel. The navigate
 * methods close the drawer and wait 300 ms. On the UI thread they then build a page of the item's
 * TargetType by reflection, choose constructor arguments from the type name or item type, and swap
 * that page in as Detail. A few header entries rate the app, share it or open a feedback mail
 * instead, then return without navigating. Each tracking call has its own try, so a failing
 * tracker does not stop the rest of a branch.
 */
using CalriNor.Common;
using CalriNor.Controls;
using CalriNor.Interface;
using CalriNor.Menu;
using CalriNor.Model;
using CalriNor.ViewModel;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using CalriNor.Pages;
using Newtonsoft.Json;
using MenuItem = CalriNor.Menu.MenuItem;

namespace CalriNor
{
	public class MasterPage : MasterDetailPage
	{
		/// <summary>
		/// Kept in a field because both navigate methods clear menuPage.Menu.SelectedItem after
		/// switching pages.
		/// </summary>
		private MenuPage menuPage;

		public MasterPage()
		{
			// Handlers are attached and SetContents is called before the page is assigned to
			// Master.
			menuPage = new MenuPage();
			menuPage.MenuGroupHeaderClick += menuPage_MenuGroupHeaderClick;
			menuPage.SubMenuClick += menuPage_SubMenuGroupHeaderClick;
			menuPage.Title = "menu";

			// load menu's
			menuPage.SetContents();

			Master = menuPage;
			MasterBehavior = MasterBehavior.SplitOnPortrait;

			// The starting content is HomePage wrapped in ExtendedNavigationPage; every later
			// navigation rebuilds this wrapper with the same bar colours.
			Detail = new ExtendedNavigationPage(new HomePage(""))
			{
				BarBackgroundColor = Color.FromHex("#132436"),
				BarTextColor = Color.White
			};

		}

		void menuPage_MenuGroupHeaderClick(object sender, EventArgs e)
		{
			// The tapped view is an ExtendedLabel whose BindingContext is the MenuItem; the sender
			// carries no other data.
			var item = (sender as ExtendedLabel).BindingContext as MenuItem;
			MenuHeaderNavigateTo(item);
		}

		void menuPage_SubMenuGroupHeaderClick(object sender, EventArgs e)
		{
			// Sub-menu rows raise the event with their StackLayout, whose BindingContext is the
			// SubMenuModel.
			var item = (sender as StackLayout).BindingContext as SubMenuModel;
			SubMenuNavigateTo(item);
		}

		void SubMenuNavigateTo(SubMenuModel submenu)
		{
			try
			{
				// The drawer closes first; the page is built 300 ms later, and the work is
				// marshalled to the main thread because Detail and the menu selection are UI
				// state.
				IsPresented = false;
				Task.Run(async () =>
				{
					await Task.Delay(300);
					Device.BeginInvokeOnMainThread(() =>
					{
						Page page = null;
						// For a null submenu the drawer has already closed, but Detail and the
						// selection stay unchanged.
						if (submenu == null)
							return;

						// A missing visibility flag counts as "yes"; any value other than "yes" or
						// "no" builds no page, and Detail is left as it is.
						string status = string.IsNullOrEmpty(submenu.is_visible_on_front) ? "yes" : submenu.is_visible_on_front.ToLower();

						if (status == "yes")
						{

							// Branches match substrings of the full type name and the first match
							// wins, so this LocationPage test runs before the item-type tests: a
							// LocationPage entry whose type is "topic" still gets the location
							// constructor.
							if (submenu.TargetType.ToString().Contains("LocationPage"))
							{
								// Each Activator call picks the TargetType constructor that fits
								// these argument values in order, so each branch's list has to
								// stay in step with its page's constructor.
								page = (Page)Activator.CreateInstance(submenu.TargetType, submenu.name, false, submenu.id, submenu.state_id, submenu.state_name, submenu.location_lattitude, submenu.location_longitude, "", "LeftMenu", submenu.slug, "left_nav_");
							}
							else if (submenu.type.ToLower() == "topic".ToLower() || submenu.type.ToLower() == "topics".ToLower() || submenu.type.ToLower() == "tag".ToLower() || submenu.type.ToLower() == "tags".ToLower())
							{
								// submenu.type is compared lower-cased, so "Tags" or "TOPIC" also
								// land here; the entry is repackaged as a TrendingModel that uses
								// the name as name_lng and the icon as photo.
								TrendingModel item = new TrendingModel();
								item.id = submenu.id;
								item.name = submenu.name;
								item.name_lng = submenu.name;
								item.photo = submenu.icon;
								item.slug = submenu.slug;
								item.url = submenu.url;
								page = (Page)Activator.CreateInstance(submenu.TargetType, item, false, "left_nav_");


							}
							else if (submenu.TargetType.ToString().Contains("CategoryPage"))
							{
								page = (Page)Activator.CreateInstance(submenu.TargetType, submenu.name, false, submenu.id, submenu.slug, "left_nav_");
							}
							else if (submenu.TargetType.ToString().Contains("WebViewPage"))
							{
								page = (Page)Activator.CreateInstance(submenu.TargetType, submenu.name, submenu.url, "left_nav_");
							}
							else
							{
								// Any other visible entry gets the id-first argument order, the
								// same one hidden subcategories use.
								page = (Page)Activator.CreateInstance(submenu.TargetType, submenu.id, submenu.name, false, submenu.slug, "left_nav_");
							}
						}
						else if (status == "no")
						{
							// For hidden entries the item type is checked before the type name, so
							// a subcategory with a LocationPage target gets the id-first
							// constructor.
							if (submenu.type.ToLower() == "subcategory".ToLower())
							{
								page = (Page)Activator.CreateInstance(submenu.TargetType, submenu.id, submenu.name, false, submenu.slug, "left_nav_");
							}
							else if (submenu.TargetType.ToString().Contains("LocationPage"))
							{
								page = (Page)Activator.CreateInstance(submenu.TargetType, submenu.name, false, submenu.id, submenu.state_id, submenu.state_name, submenu.location_lattitude, submenu.location_longitude, "", "LeftMenu", submenu.slug, "left_nav_");
							}
							else if (submenu.TargetType.ToString().Contains("LocationCategoryIsNotVisible"))
							{

								// A hidden entry that matches none of these three cases leaves
								// page null, so Detail is not replaced.
								page = (Page)Activator.CreateInstance(submenu.TargetType, submenu.slug, submenu.name, submenu.id, "left_nav_");
							}
						}
						// Detail is replaced only when a page was built, while the selection is
						// cleared either way.
						if (page != null)
						Detail = new ExtendedNavigationPage(page)
						{
							BarBackgroundColor = Color.FromHex("#132436"),
							BarTextColor = Color.White
						};

						// Clearing SelectedItem lets the same row be chosen again, since the list
						// raises selection only when it changes.
						menuPage.Menu.SelectedItem = null;

					});
				});
			}
			catch (Exception ex)
			{

			}
		}

		void MenuHeaderNavigateTo(MenuItem menu)
		{
			try
			{
				if (menu == null)
					return;


				// Titles are compared lower-cased, so any casing of "Rate App" matches; Rate and
				// Share return before IsPresented is cleared, which leaves the drawer as it is.
				if (menu.Title.ToLower() == "Rate App".ToLower())
				{
					try
					{
						DependencyService.Get<IGTManager>().Track_App_Event("Left_Nav", "Rate App");
					}
					catch { }
					try
					{
						DependencyService.Get<IGTManager>().Track_App_Page("Rate App");
					}
					catch { }
					DependencyService.Get<ISessionService>().RateThisApp();
					menuPage.Menu.SelectedItem = null;
					return;
				}
				else if (menu.Title.ToLower() == "Share App".ToLower())
				{
					try
					{

						try
						{
							DependencyService.Get<IGTManager>().Track_App_Event("Left_Nav", "Share App");
						}
						catch { }

						// On platforms other than iOS and Android, nothing is shared.
						if (Device.OS == TargetPlatform.iOS)
						{
							DependencyService.Get<ISessionService>().ShareThisApp("https://itunes.apple.com/in/app/news-app/id000000000?mt=8", "", "", "Bridelin", "Bridelin");
						}
						else if (Device.OS == TargetPlatform.Android)
						{
							DependencyService.Get<ISessionService>().ShareThisApp("https://play.google.com/store/apps/details?id=com.example.news&hl=en", "", "", "Bridelin", "Bridelin");
						}
					}
					catch { }
					return;
				}
				else if (menu.TargetType.ToString().Contains("Pages.Help"))
				{
					// Help is matched on the type name rather than the title, and it opens a mail
					// draft instead of a page.
					string version = "";
					try
					{
						DependencyService.Get<IGTManager>().Track_App_Event("Left_Nav", "Help");
					}
					catch { }
					try
					{
						DependencyService.Get<IGTManager>().Track_App_Page("Help");
					}
					catch { }

					// The version in the mail body is the platform's minimum version from
					// ServerAPIConfig; on other platforms it stays empty.
					if (Device.OS == TargetPlatform.iOS)
					{
						version = ServerAPIConfig.ios_minimum;
					}
					else if (Device.OS == TargetPlatform.Android)
					{
						version = ServerAPIConfig.android_minimum;
					}

					// WiFi wins when both connections are present; with neither, NetworkNameType
					// keeps its earlier value.
					if (CrossConnectivity.Current.ConnectionTypes.Contains(ConnectionType.WiFi))
					{
						CommonFunctions.NetworkNameType = "WiFi";
					}
					else if (CrossConnectivity.Current.ConnectionTypes.Contains(ConnectionType.Cellular))
					{
						CommonFunctions.NetworkNameType = ConnectionType.Cellular.ToString();
					}

					try
					{
						string networkName = "";
						// The network-name line is left out of the body when the name is blank.
						if (!string.IsNullOrWhiteSpace(CommonFunctions.NetworkName))
						{
							networkName = "Network Name : " + CommonFunctions.NetworkName + System.Environment.NewLine;
						}

						// for mailText
						string mailText = "Please share your feedback or questions with us below (e.g. tell us what you like, dislike, etc):"+System.Environment.NewLine+ System.Environment.NewLine + 
											System.Environment.NewLine + System.Environment.NewLine+"---------------" + System.Environment.NewLine +
											"Please don't mind this part--it's for us!" + System.Environment.NewLine +
											"Device Type : " + CommonFunctions.DeviceType + System.Environment.NewLine +
											"Network Type : " + CommonFunctions.NetworkNameType + System.Environment.NewLine +
											"Device OS : " + CommonFunctions.SystemVersion + System.Environment.NewLine +
											"App Version : " + version + System.Environment.NewLine +
											networkName +
											"-----" + System.Environment.NewLine +
											"Sent via Bridelin" + " " + (CommonFunctions.DeviceType) + " App" + System.Environment.NewLine +
											"-----";

						// appversion stays empty, so the subject ends in "App" followed by a
						// space.
						string appversion = "";

						// for emailSubject
						string emailSubject = "Bridelin" + " " + CommonFunctions.DeviceType + " " + "App" + " " + appversion;

						// Device.OpenUri hands the mailto URI to the platform; any failure is
						// caught, and the method returns without touching the drawer.
						Device.OpenUri(new Uri(string.Format("mailto:{0}?subject={1}&body={2}", ("feedback@news.example"), emailSubject, mailText)));
					}
					catch { }
					return;
				}
				// Only ordinary page entries reach this point: the drawer closes and, as in
				// SubMenuNavigateTo, the page is built 300 ms later on the main thread.
				IsPresented = false;
				Task.Run(async () =>
				{
					await Task.Delay(300);
					Device.BeginInvokeOnMainThread(() =>
					{
						try
						{
							Page page = null;
							var type = menu.TargetType.ToString();

							if (type.Contains("LocationPage"))
							{
								page = (Page)Activator.CreateInstance(menu.TargetType, menu.Title, false, menu.id, menu.state_id, menu.state_name, menu.location_lattitude, menu.location_longitude, "", "LeftMenu", menu.slug, "left_nav_");
							}
							else if (type.Contains("CategoryPage"))
							{
								// Category data is read from the offline cache keyed by menu id
								// and is fetched through HomePageViewModel only when that cache is
								// blank; either way catJson is set before the page is constructed.
								CommonFunctions.catJson = DependencyService.Get<ISessionService>().GetOfflineJsonData("CategoryFolder", menu.id);

								if (string.IsNullOrWhiteSpace(CommonFunctions.catJson))
								{
									CommonFunctions.catJson = new HomePageViewModel().SaveJSONHomeNewsData("eod_cat,recommeded_for_you_cat,small_vertical_engage_cat_1", menu.slug, menu.id, "", "", "CategoryFolder", menu.id, true,"");
								}
								page = (Page)Activator.CreateInstance(menu.TargetType, menu.Title, false, menu.id, menu.slug, "left_nav_");
							}
							else if (type.Contains("TopicDetails"))
							{
								TrendingModel item = new TrendingModel();
								item.id = menu.id;
								item.name = menu.Title;
								item.name_lng = menu.Title;
								item.photo = menu.IconSource;
								item.slug = menu.slug;
								item.url = menu.url;
								// This is the same TrendingModel repackaging used for topic
								// sub-menus, with IconSource as the photo.
								page = (Page)Activator.CreateInstance(menu.TargetType, item, false, "left_nav_");
							}
							else if (type.Contains("AboutUs") || type.Contains("ExtendedContentPageFeed"))
							{
								try
								{
									DependencyService.Get<IGTManager>().Track_App_Event("Left_Nav", "About");
								}
								catch { }
								try
								{
									DependencyService.Get<IGTManager>().Track_App_Page("About");
								}
								catch { }
								page = (Page)Activator.CreateInstance(menu.TargetType);
							}
							else if (type.Contains("Legal"))
							{
								try
								{
									DependencyService.Get<IGTManager>().Track_App_Event("Left_Nav", "Legal");
								}
								catch { }
								try
								{
									DependencyService.Get<IGTManager>().Track_App_Page("Legal");
								}
								catch { }
								page = (Page)Activator.CreateInstance(menu.TargetType);
							}
							else if (type.Contains("SettingsPage"))
							{
								try
								{
									DependencyService.Get<IGTManager>().Track_App_Event("Left_Nav", "Settings");
								}
								catch { }
								try
								{
									DependencyService.Get<IGTManager>().Track_App_Page("Settings");
								}
								catch { }
								page = (Page)Activator.CreateInstance(menu.TargetType);
							}
							else if (
								type.Contains("Photos") ||
								type.Contains("Videos") ||
								type.Contains("Topics") ||
								type.Contains("HomePage"))
							{
								// These four page kinds are built with the single "left_nav_"
								// argument.
								page = (Page)Activator.CreateInstance(menu.TargetType, "left_nav_");
							}
							else if (type.Contains("LocationCategoryIsNotVisible"))
							{
								// This uses the same cache-then-fetch pattern as categories, but
								// it is keyed by slug and uses its own folder.
								CommonFunctions.catJson = DependencyService.Get<ISessionService>().GetOfflineJsonData("LocationCategoryIsNotVisibleFolder", menu.slug);

								if (string.IsNullOrWhiteSpace(CommonFunctions.catJson))
								{
									CommonFunctions.catJson = new HomePageViewModel().SaveJSONSubCategoryNewData("", menu.slug, 1, 10, "", "LocationCategoryIsNotVisibleFolder", menu.slug, "");
								}

								page = (Page)Activator.CreateInstance(menu.TargetType, menu.slug, menu.Title, menu.id, "left_nav_");

							}
							else
							{
								// CategoryListing types get the id-first constructor; any other
								// unmatched type, WebViewPage included, is created here with no
								// arguments.
								page = type.Contains("CategoryListing") ? (Page)Activator.CreateInstance(menu.TargetType, menu.id, menu.Title, false, menu.slug, "left_nav_") : (Page)Activator.CreateInstance(menu.TargetType);
							}
							// The new page shows prgHomeSlider and hides stkMainView when it has
							// elements with those names; FindByName returns null otherwise, hence
							// the checks.
							if (!type.Contains("WebViewPage"))
							{
								try
								{
									RelativeLayout lastResult = page.FindByName<RelativeLayout>("prgHomeSlider");
									if (lastResult != null)
										lastResult.IsVisible = true;

									StackLayout lastResult1 = page.FindByName<StackLayout>("stkMainView");
									if (lastResult1 != null)
										lastResult1.IsVisible = false;
								}
								catch
								{

								}
							}
							// A WebViewPage built above is discarded and recreated with the title
							// and URL.
							if (type.Contains("WebViewPage"))
							{
								page = (Page)Activator.CreateInstance(menu.TargetType, menu.Title, menu.url, "left_nav_");
							}

							try
							{
								// Every navigation through this path logs the menu title as a
								// Left_Nav event, after any section-specific tracking above.
								DependencyService.Get<IGTManager>().Track_App_Event("Left_Nav", menu.Title);
							}
							catch { }

							Detail = new ExtendedNavigationPage(page)
							{
								BarBackgroundColor = Color.FromHex("#132436"),
								BarTextColor = Color.White
							};

							menuPage.Menu.SelectedItem = null;
						}
						catch { }

					});
				});
			}
			catch (Exception ex)
			{
			}
		}

	}


}
