/*
 * Builds a slide-out navigation page with a grouped ListView: each top-level menu entry is a group
 * header, and its children are the rows under it. Taps on a header title or a row are passed on
 * through two events. Menu data is loaded after a short delay, either from a copy saved under
 * "MenuAppPancake" or, if none is saved, requested through MenuViewModel, whose callback saves it
 * and binds it. bindMenu keeps two lists: objMenuItemList holds every entry with its children, and
 * objExpandedMenuItemList is what the ListView shows. Tapping a header arrow flips that entry's
 * Expanded flag, and UpdateMenuList rebuilds the shown list from it. SetContents must be called
 * after construction to set the page content and start loading.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Xamarin.Forms;
using CalriNor.Helpers;
using CalriNor.Pages;
using CalriNor.Controls;
using Newtonsoft.Json;
using CalriNor.ViewModel;
using System.Collections.ObjectModel;
using CalriNor.Model;
using System.Linq;
using CalriNor.Interface;
using Plugin.Connectivity;

namespace CalriNor.Menu
{
    public class MenuPage : ContentPage
    {
        /// <summary>
        /// Group header cells bind to MenuItem properties such as Title, StateIcon and
        /// ShowDropDown, and row cells bind to SubMenuModel.name, because each MenuItem enumerates
        /// its own SubMenuModel children.
        /// </summary>
        public ListView Menu { get; set; }
        MenuViewModel objMenuViewModel = new MenuViewModel();
		/// <summary>
		/// Raised by a tap on a header's title label; the sender is that label, and its
		/// BindingContext is bound to the group's MenuItem.
		/// </summary>
		public event EventHandler MenuGroupHeaderClick;
		/// <summary>
		/// Raised by a tap on a row; the sender is the row's StackLayout, which inherits the cell's
		/// SubMenuModel as its BindingContext.
		/// </summary>
		public event EventHandler SubMenuClick;
		/// <summary>
		/// Holds one MenuItem per entry, each carrying all of its children, followed by the footer
		/// items; its Expanded flags decide which groups UpdateMenuList opens.
		/// </summary>
		ObservableCollection<MenuItem> objMenuItemList = new ObservableCollection<MenuItem>();
        /// <summary>
        /// Holds the list the ListView displays; bindMenu fills it with childless copies, and
        /// UpdateMenuList replaces it with a fresh collection on every toggle.
        /// </summary>
        ObservableCollection<MenuItem> objExpandedMenuItemList = new ObservableCollection<MenuItem>();
        List<MenuItem> lstMenuItems;     
        string pageName = "MenuPage";
        string menuType = "menu";

        public MenuPage()
        {
			try
			{
				// With RecycleElement, cells are reused for other items, so all per-item look and
				// state in the templates below comes through bindings rather than fixed values.
				Menu = new ListView(ListViewCachingStrategy.RecycleElement)
				{
					VerticalOptions = LayoutOptions.FillAndExpand,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					GroupDisplayBinding = new Binding("Title"),
					IsGroupingEnabled = true,
					BackgroundColor = Color.FromHex("#132436"),
					SeparatorColor = Color.Transparent,
					SeparatorVisibility = SeparatorVisibility.None                
				};

				// Builds the row cell for one sub-item: an indented label showing its name, with
				// the tap gesture placed on the surrounding layout.
				Menu.ItemTemplate = new DataTemplate(() =>
				{
					var colorCell = new StackLayout();
					{
						colorCell.BackgroundColor = Color.FromHex("#172e45");
						colorCell.VerticalOptions = LayoutOptions.FillAndExpand;
						colorCell.HorizontalOptions = LayoutOptions.FillAndExpand;                      
						colorCell.Padding = new Thickness(20, 10, 0, 0);
						colorCell.Spacing = 0;
					}

					StackLayout subMenuStackLayout = new StackLayout();
					subMenuStackLayout.VerticalOptions = LayoutOptions.FillAndExpand;
					subMenuStackLayout.HorizontalOptions = LayoutOptions.FillAndExpand;

					ExtendedLabel extendedLabel = new ExtendedLabel();
					extendedLabel.SetBinding(Label.TextProperty, new Binding("name"));
					extendedLabel.TextColor = Color.FromHex("#d2d2d2");
					extendedLabel.FontFamily = "Montserrat-Light";
					extendedLabel.VerticalOptions = LayoutOptions.Start;
					extendedLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
					extendedLabel.FontSize = 18;
					extendedLabel.Margin = new Thickness(24, 0, 0, 0);

					TapGestureRecognizer subMenutapped = new TapGestureRecognizer();
					subMenutapped.Tapped += (s, e) =>
					{
						SubMenuClick(s, e);
					};
					subMenuStackLayout.GestureRecognizers.Add(subMenutapped);

					subMenuStackLayout.Children.Add(extendedLabel);
					colorCell.Children.Add(subMenuStackLayout);
					return new ExtendedViewCell
					{
						View = colorCell
					};
				});

				// Builds the header cell for one MenuItem; the same template serves real entries,
				// the separator and the footer items, with bound visibility choosing what shows.
				Menu.GroupHeaderTemplate = new DataTemplate(() =>
				{
					// The grid has one row and one column, so innerLayout and boxOuterLayout are
					// both placed in cell (0,0) and overlap, and only their bound visibility tells
					// them apart.
					var colorCell = new Grid();

					{
						colorCell.BackgroundColor = Color.FromHex("#132436");
						colorCell.RowDefinitions.Add(new RowDefinition());
						colorCell.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
						colorCell.VerticalOptions = LayoutOptions.CenterAndExpand;
						colorCell.HorizontalOptions = LayoutOptions.FillAndExpand;
					}

					//Outer Layout
					StackLayout outerLayout = new StackLayout();
					{
						outerLayout.BackgroundColor = Color.FromHex("#132436");
						outerLayout.VerticalOptions = LayoutOptions.FillAndExpand;
						outerLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
						outerLayout.Padding = new Thickness(0);
						outerLayout.Spacing = 0;
					}

					// inner Layout
					StackLayout innerLayout = new StackLayout();
					{
						innerLayout.Orientation = StackOrientation.Horizontal;
						innerLayout.VerticalOptions = LayoutOptions.FillAndExpand;
						innerLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
						innerLayout.Padding = new Thickness(30, 0, 0, 0);
						innerLayout.Spacing = 0;
						// IsVisibleProperty is false only for the blank separator item, so that
						// header shows no title row.
						innerLayout.SetBinding(StackLayout.IsVisibleProperty, new Binding("IsVisibleProperty"));
					}
					// menu item
					ExtendedLabel extendedLabel = new ExtendedLabel();
					{
						extendedLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
						extendedLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
						extendedLabel.SetBinding(Label.TextProperty, new Binding("Title"));
						extendedLabel.TextColor = Color.White;
						extendedLabel.BackgroundColor = Color.Transparent;
						extendedLabel.FontFamily = "Montserrat-Light";
						extendedLabel.FontSize = 18;
						// make entire Label and field available to the main stack layout
						extendedLabel.SetBinding(BindingContextProperty, new Binding("."));
						
						TapGestureRecognizer menuGroupHeaderTap = new TapGestureRecognizer();
						menuGroupHeaderTap.Tapped += (s, e) =>
						{
							MenuGroupHeaderClick(s, e);
						};
						extendedLabel.GestureRecognizers.Add(menuGroupHeaderTap);
					}

					// add arrow
					StackLayout labelLayout = new StackLayout();
					{
						// DropdownWidth is 45 for entries with children and 0 otherwise, so
						// entries with no children get no arrow and no area to tap.
						labelLayout.SetBinding(StackLayout.WidthRequestProperty, new Binding("DropdownWidth"));
						labelLayout.HeightRequest = 60;
						labelLayout.VerticalOptions = LayoutOptions.FillAndExpand;
						labelLayout.HorizontalOptions = LayoutOptions.EndAndExpand;
						labelLayout.Padding = new Thickness(0, 0, 5, 0);
					}
					// arrow

					StackLayout labelIconLayout = new StackLayout();
					{
						labelIconLayout.VerticalOptions = LayoutOptions.FillAndExpand;
						labelIconLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
						labelIconLayout.Padding = new Thickness(0, 0, 10, 0);
					}

					FontAwesomeLabel labelIcon = new FontAwesomeLabel();
					{
						// Hides the arrow glyph for entries whose ShowDropDown is false; StateIcon
						// switches between the down and up arrows.
						labelIcon.SetBinding(StackLayout.IsVisibleProperty, "ShowDropDown");
						labelIcon.SetBinding(FontAwesomeLabel.TextProperty, "StateIcon");
						labelIcon.BackgroundColor = Color.Transparent;
						labelIcon.TextColor = Color.White;
						// Device.OnPlatform takes values for iOS, Android and Windows Phone in
						// that order, giving 8, 10 and 0.
						labelIcon.FontSize = Device.OnPlatform(8, 10, 0);
						labelIcon.VerticalOptions = LayoutOptions.CenterAndExpand;
						labelIcon.HorizontalOptions = LayoutOptions.EndAndExpand;                        
					}
					// Gives the arrow container the group's MenuItem as its context so the tap
					// handler below can read which entry was tapped.
					labelLayout.SetBinding(StackLayout.BindingContextProperty, new Binding("."));

					TapGestureRecognizer labelLayoutGR = new TapGestureRecognizer();
					labelLayout.GestureRecognizers.Add(labelLayoutGR);

					// The shown items are copies made by UpdateMenuList, so the entry is found in
					// the master list by Title, not by reference. For example, tapping a displayed
					// "News" header finds the first master item titled "News", flips its Expanded
					// flag from false to true, and triggers a rebuild. If two entries share a
					// title, the first one is always the one toggled. Any exception here is
					// swallowed.
					labelLayoutGR.Tapped += (sender, args) =>
					{   
						var parent = sender as StackLayout;
						try
						{
							if (parent.BindingContext != null)
							{
								var item = parent.BindingContext as MenuItem;
								var selectedItem = objMenuItemList.Where(x => x.Title == item.Title).FirstOrDefault();
								if (selectedItem != null)
								{
									var index = objMenuItemList.IndexOf(selectedItem);
									if(index >= 0)
									{
										objMenuItemList[index].Expanded = !objMenuItemList[index].Expanded;
										UpdateMenuList(selectedItem);
									}
								}
							}
						}
						catch { }
					};

					labelIconLayout.Children.Add(labelIcon);
					labelLayout.Children.Add(labelIconLayout);

					// add label and state to inner layout and display them
					innerLayout.Children.Add(extendedLabel);
					innerLayout.Children.Add(labelLayout);

					// add box at the bottom
					StackLayout boxOuterLayout = new StackLayout { Padding = new Thickness(20, 10, 20, 10), BackgroundColor = Color.Transparent };
					// Shows the thin line only for items with BoxVisibleProperty set, which
					// bindMenu does only for the blank separator.
					boxOuterLayout.SetBinding(StackLayout.IsVisibleProperty, new Binding("BoxVisibleProperty"));
					StackLayout boxLayout = new StackLayout()
					{
						HorizontalOptions = LayoutOptions.FillAndExpand,
						VerticalOptions = new LayoutOptions(LayoutAlignment.End, true),
						HeightRequest = 1,
						BackgroundColor = Color.FromHex("#42505f"),
					};

					// A 0.5-high dark BoxView sits at the bottom of a 1-high coloured layout,
					// drawing the divider line.
					var boxView = new BoxView()
					{
						HorizontalOptions = LayoutOptions.FillAndExpand,
						VerticalOptions = new LayoutOptions(LayoutAlignment.End, true),
						HeightRequest = 0.5,
						BackgroundColor = Color.FromHex("#020101")
					};
					boxLayout.Children.Add(boxView);
					boxOuterLayout.Children.Add(boxLayout);

					// Inset innerlayout inside colorcell's grid
					colorCell.Children.Add(innerLayout, 0, 0);
					
					// Placed in the same grid cell as innerLayout, so the two overlap instead of
					// stacking.
					colorCell.Children.Add(boxOuterLayout, 0, 0);
					outerLayout.Children.Add(colorCell);

					return new ExtendedViewCell
					{
						View = outerLayout
					};
				});
			}
			catch { }
        }       

        void menuGroupHeaderTap_Tapped(object sender, EventArgs e)
        {
			try
			{
				if (e != null)
				{
					if (MenuGroupHeaderClick != null)
					{
						MenuGroupHeaderClick(sender, e);
					}
				}
			}
			catch { }
        }

        /// <summary>
        /// After waiting 200 ms off the UI thread, it switches to the main thread and rebuilds the
        /// shown list. It makes a fresh copy of every master entry, copies children only into
        /// entries whose Expanded flag is true, and then replaces ItemsSource. The selectedItem
        /// argument is not read; the whole list is rebuilt from objMenuItemList.
        /// </summary>
        private void UpdateMenuList(MenuItem selectedItem)
        {
			try
			{
				Task.Run(async () =>
				{
					await Task.Delay(200);
					Device.BeginInvokeOnMainThread(() =>
				   {
					   try
					   {
						   // A new collection is made each time, so the ListView receives new
						   // group objects rather than changes to old ones.
						   objExpandedMenuItemList = new ObservableCollection<MenuItem>();
						   foreach (var eachItem in objMenuItemList)
						   {
							   var each = new MenuItem(
								   eachItem.url,
								   eachItem.Title,
								   eachItem.slug,
								   eachItem.id,
								   eachItem.Expanded);

							   each.type = eachItem.type;
							   each.color = Color.White;
							   each.location_lattitude = eachItem.location_lattitude;
							   each.location_longitude = eachItem.location_longitude;
							   each.state_id = eachItem.state_id;
							   each.state_name = eachItem.state_name;
							   each.state_slug = eachItem.state_slug;
							   each.BoxVisibleProperty = eachItem.BoxVisibleProperty;
							   each.IsVisibleProperty = eachItem.IsVisibleProperty;
							   each.is_visible_on_front = eachItem.is_visible_on_front;
							   each.ShowDropDown = eachItem.ShowDropDown;
							   // Recomputed from ShowDropDown using the same 45-or-0 rule as
							   // bindMenu.
							   each.DropdownWidth = each.ShowDropDown ? 45 : 0;
							   each.TargetType = eachItem.TargetType;
							   // A collapsed copy keeps the stored icon, which bindMenu set to the
							   // down arrow; only expanded copies switch to the up arrow below.
							   each.StateIcon = eachItem.StateIcon;

							   if (each != null)
							   {
								   if (each.Expanded)
								   {
									   each.StateIcon = Controls.Icon.up_arrow;
									   // The copy starts empty, so children are added again on
									   // each rebuild from the master entry, and collapsed groups
									   // show no rows.
									   foreach (SubMenuModel subMenu in eachItem)
									   {
										   each.Add(new SubMenuModel
										   {
											   name = subMenu.name,
											   icon = subMenu.icon,
											   id = subMenu.id,
											   is_visible_on_front = subMenu.is_visible_on_front,
											   slug = subMenu.slug,
											   type = subMenu.type,
											   url = subMenu.url,
											   location_lattitude = subMenu.location_lattitude,
											   location_longitude = subMenu.location_longitude,
											   state_id = subMenu.state_id,
											   state_name = subMenu.state_name,
											   TargetType = subMenu.TargetType
										   });
									   }
								   }
							   }
							   objExpandedMenuItemList.Add(each);
						   }
						   // Swapping ItemsSource redraws the whole list with the new expanded and
						   // collapsed state.
						   Menu.ItemsSource = objExpandedMenuItemList;
					   }
					   catch (Exception ex)
					   {

					   }
				   });
				});
			}
			catch { }
        }

		/// <summary>
		/// Builds the list header, sets the page padding, title and colour, and queues the menu
		/// load. It then sets Menu as Content right away; because Task.Run returns at once, the
		/// menu data is bound later, after the 100 ms delay.
		/// </summary>
		public void SetContents()
		{
			#region Logo
			StackLayout mainStackLayout = new StackLayout();
			mainStackLayout.Spacing = 0;
			mainStackLayout.VerticalOptions = LayoutOptions.FillAndExpand;

			StackLayout headerLogoStackLayout = new StackLayout();
			{
				headerLogoStackLayout.Padding = new Thickness(0, 10, 0, 0);
				headerLogoStackLayout.BackgroundColor = Color.Transparent;
			}
			mainStackLayout.Children.Add(headerLogoStackLayout);
			#endregion

			// On Android the page gets a negative left padding of 10; on other platforms it gets a
			// top padding of 10.
			if (Device.OS == TargetPlatform.Android)
				Padding = new Thickness(-10, 0, 0, 0);
			else
				Padding = new Thickness(0, 10, 0, 0);

			Title = "menu";
			BackgroundColor = Color.FromHex("#132436");
			try
			{
				Task.Run(async () =>
				{
					await Task.Delay(100);
					Device.BeginInvokeOnMainThread(() =>
					 {
						 // A saved menu takes priority, and the network is asked only when nothing
						 // is saved under this key.
						 var menuData = DependencyService.Get<ISessionService>().GetSaveMenuoffData("MenuAppPancake");
						 if (menuData != null)
						 {
							 this.bindMenu(menuData);
							 return;
						 }

						 // The callback saves the downloaded menu under the same key, so later
						 // loads take the saved branch above.
						 objMenuViewModel.GetNetworkFeedHandle += new EventHandler(objMenuViewModel_GetNetworkFeedHandle);
						 objMenuViewModel.GetMenuData("MenuFolder", "MenuAppPancake", "app", "");
					 });
				});
			}
			catch { }
			Menu.Header = mainStackLayout;
			Content = Menu;
		}

		/// <summary>
		/// Turns the menu model into two MenuItem objects per entry. menuItemMenu goes to the
		/// master list with its children, and menuItemDetail goes to the displayed list with no
		/// children. It then appends a separator and fixed footer items to both lists and shows the
		/// displayed list.
		/// </summary>
		private void bindMenu(Model.MenuModel objMenuModel)
		{
			try
			{
				// A null or empty model skips the entry loop, but the separator and footer items
				// below are still added and shown.
				if (objMenuModel != null && objMenuModel.apppancakeMenuModel != null && objMenuModel.apppancakeMenuModel.Count > 0)
				{
					foreach(MainMenuModel item in objMenuModel.apppancakeMenuModel)
					{
						MenuItem menuItemMenu = new MenuItem(item.url, item.name, item.slug, item.id);
						MenuItem menuItemDetail = new MenuItem(item.url, item.name, item.slug, item.id);
						menuItemMenu.type = item.type;
						menuItemMenu.color = Color.White;
						menuItemMenu.location_lattitude = item.location_lattitude;
						menuItemMenu.location_longitude = item.location_longitude;
						menuItemMenu.state_id = item.state_id;
						menuItemMenu.state_name = item.state_name;
						menuItemMenu.state_slug = item.state_slug;
						menuItemMenu.BoxVisibleProperty = false;
						menuItemMenu.IsVisibleProperty = true;
						// A missing or empty visibility value counts as "yes"; other values are
						// lower-cased, so "NO" becomes "no".
						menuItemMenu.is_visible_on_front = string.IsNullOrEmpty(item.is_visible_on_front) ? "yes" : item.is_visible_on_front.ToLower();

						menuItemDetail.type = item.type;
						menuItemDetail.color = Color.White;
						menuItemDetail.location_lattitude = item.location_lattitude;
						menuItemDetail.location_longitude = item.location_longitude;
						menuItemDetail.state_id = item.state_id;
						menuItemDetail.state_name = item.state_name;
						menuItemDetail.state_slug = item.state_slug;
						menuItemDetail.BoxVisibleProperty = false;
						menuItemDetail.IsVisibleProperty = true;
						menuItemDetail.is_visible_on_front = string.IsNullOrEmpty(item.is_visible_on_front) ? "yes" : item.is_visible_on_front.ToLower();

						var itemVisible = string.IsNullOrEmpty(item.is_visible_on_front) ? "yes" : item.is_visible_on_front.ToLower();
						// Chooses the page for visible entries by type, and for "static" entries
						// by id. For example, type " Static " with id "Photos" goes to Photos, and
						// type "Category" goes to CategoryPage. A static id that matches none of
						// the cases, an unmatched type, or a visibility value other than yes or no
						// leaves TargetType null.
						if(itemVisible == "yes")
						{
							// Only this comparison trims the type; the later type checks do not
							// trim, so " custom" with spaces would match none of them.
							if(item.type.Trim().ToLower() == "static".Trim().ToLower())
							{
								// Ids are compared in lower case, so both "top_news" and "top
								// news" lead to HomePage.
								if (item.id.ToLower() == "top_news".ToLower() || item.id.ToLower() == "Top News".ToLower())
								{
									menuItemMenu.TargetType = typeof(HomePage);
								}
								else if (item.id.ToLower() == "Photos".ToLower())
								{
									menuItemMenu.TargetType = typeof(Photos);
								}
								else if (item.id.ToLower() == "Videos".ToLower())
								{
									menuItemMenu.TargetType = typeof(Videos);
								}
								else if (item.id.ToLower() == "live_tv".ToLower())
								{
									menuItemMenu.TargetType = typeof(LiveTV);
								}
							}
							else if (item.type.ToLower() == "custom".ToLower())
							{
								menuItemMenu.TargetType = typeof(WebViewPage);
							}
							else if (item.type.ToLower() == "category".ToLower())
							{
								menuItemMenu.TargetType = typeof(CategoryPage);
							}
							else if (item.type.ToLower() == "location".ToLower())
							{
								menuItemMenu.TargetType = typeof(LocationPage);
							}
							else if (item.type.ToLower() == "subcategory".ToLower())
							{
								menuItemMenu.TargetType = typeof(CategoryListing);
							}
							else if (menuItemMenu.type.ToLower() == "topic".ToLower()
							   || menuItemMenu.type.ToLower() == "topics".ToLower()
							   || menuItemMenu.type.ToLower() == "tag".ToLower()
							   || menuItemMenu.type.ToLower() == "tags".ToLower())
							{
								menuItemMenu.TargetType = typeof(TopicDetails);
							}
						}
						else if( itemVisible == "no")
						{
							menuItemMenu.TargetType = typeof(LocationCategoryIsNotVisible);
						}
						// Both objects share the target chosen above, so collapsed and expanded
						// copies navigate the same way.
						menuItemDetail.TargetType = menuItemMenu.TargetType;
						menuItemMenu.ShowDropDown = false;
						menuItemDetail.ShowDropDown = false;
						// Only entries with at least one child get the arrow and can be expanded.
						if (item.children != null && item.children.Count > 0)
						{
							menuItemMenu.ShowDropDown = true;
							menuItemDetail.ShowDropDown = true;
							try
							{
								foreach (SubMenuModel subMenu in item.children)
								{
									// Sets the target page on the source SubMenuModel before it is
									// copied. Visible children map location, topic/tag, category
									// and custom types to their pages, and any other type goes to
									// CategoryListing. Hidden "subcategory" children still go to
									// CategoryListing, and other hidden children go to
									// LocationCategoryIsNotVisible. Any other visibility value
									// keeps the model's existing TargetType.
									var subMenuVisible = string.IsNullOrEmpty(subMenu.is_visible_on_front) ? "yes" : subMenu.is_visible_on_front.ToLower();
									if (subMenuVisible == "yes")
									{
										if (subMenu.type.ToLower() == "location".ToLower())
										{
											subMenu.TargetType = typeof(LocationPage);
										}
										else if (subMenu.type.ToLower() == "topic".ToLower()
											|| subMenu.type.ToLower() == "topics".ToLower()
											|| subMenu.type.ToLower() == "tag".ToLower()
											|| subMenu.type.ToLower() == "tags".ToLower())
										{
											subMenu.TargetType = typeof(TopicDetails);
										}
										else if (subMenu.type.ToLower() == "category".ToLower())
										{
											subMenu.TargetType = typeof(CategoryPage);
										}
										else if (subMenu.type.ToLower() == "custom".ToLower())
										{
											subMenu.TargetType = typeof(WebViewPage);
										}
										else
										{
											subMenu.TargetType = typeof(CategoryListing);
										}
									}
									else if (subMenuVisible == "no")
									{
										if (subMenu.type.ToLower() == "subcategory".ToLower())
										{
											subMenu.TargetType = typeof(CategoryListing);
										}
										else
										{
											subMenu.TargetType = typeof(LocationCategoryIsNotVisible);
										}
									}

									// The child copy is added only to the master entry; the
									// displayed entry stays childless until UpdateMenuList expands
									// it.
									menuItemMenu.Add(new SubMenuModel
									{
										name = subMenu.name,
										icon = subMenu.icon,
										id = subMenu.id,
										is_visible_on_front = subMenu.is_visible_on_front,
										slug = subMenu.slug,
										type = subMenu.type,
										url = subMenu.url,
										location_lattitude = subMenu.location_lattitude,
										location_longitude = subMenu.location_longitude,
										state_id = subMenu.state_id,
										state_name = subMenu.state_name,
										TargetType = subMenu.TargetType
									});
								}
							}
							catch { }
						}

						menuItemMenu.DropdownWidth = menuItemMenu.ShowDropDown ? 45 : 0;
						menuItemDetail.DropdownWidth = menuItemMenu.DropdownWidth;

						// Every entry starts collapsed and shows the down arrow.
						menuItemMenu.StateIcon = Controls.Icon.down_arrorw;
						menuItemDetail.StateIcon = Controls.Icon.down_arrorw;
						// Adding the childless copy to the displayed list means the menu first
						// opens with all groups collapsed.
						objExpandedMenuItemList.Add(menuItemDetail);
						objMenuItemList.Add(menuItemMenu);
					}
				}


				// A blank entry with BoxVisibleProperty true and IsVisibleProperty false, so its
				// header shows only the divider line before the footer items.
				var blankMenuItemDetail = new MenuItem(
					"",
					"",
					"",
					"")
				{
					Title = "",
					color = Color.White,
					TargetType = null,
					BoxVisibleProperty = true,
					IsVisibleProperty = false,
					ShowDropDown = false
				};
				// The same instance goes into both lists; UpdateMenuList later replaces the
				// displayed one with a copy.
				objMenuItemList.Add(blankMenuItemDetail);
				objExpandedMenuItemList.Add(blankMenuItemDetail);
				var aboutUseMenuItemDetail = new MenuItem(
					"",
					"About",
					"",
					"")
				{
					color = Color.White,
					TargetType = typeof(AboutUs),
					BoxVisibleProperty = false,
					IsVisibleProperty = true,
					ShowDropDown = false
				};
				objMenuItemList.Add(aboutUseMenuItemDetail);
				objExpandedMenuItemList.Add(aboutUseMenuItemDetail);

				var settingsMenuItemDetail = new MenuItem(
					"",
					"Settings",
					"",
					"")
				{
					color = Color.White,
					TargetType = typeof(SettingsPage),
					BoxVisibleProperty = false,
					IsVisibleProperty = true,
					ShowDropDown = false
				};
				objMenuItemList.Add(settingsMenuItemDetail);
				objExpandedMenuItemList.Add(settingsMenuItemDetail);

				var helpMenuItemDetail = new MenuItem(
					"",
					"Help",
					"",
					"")
				{
					color = Color.White,
					TargetType = typeof(Help),
					BoxVisibleProperty = false,
					IsVisibleProperty = true,
					ShowDropDown = false
				};
				objMenuItemList.Add(helpMenuItemDetail);
				objExpandedMenuItemList.Add(helpMenuItemDetail);

				var legalMenuItemDetail = new MenuItem(
					"",
					"Legal",
					"",
					"")
				{
					color = Color.White,
					TargetType = typeof(Legal),
					BoxVisibleProperty = false,
					IsVisibleProperty = true,
					ShowDropDown = false
				};
				objMenuItemList.Add(legalMenuItemDetail);
				objExpandedMenuItemList.Add(legalMenuItemDetail);

				// Share App and Rate App are given CategoryPage as their target, like the category
				// entries.
				var shareMenuItemDetail = new MenuItem(
					"",
					"Share App",
					"",
					"")
				{
					color = Color.White,
					TargetType = typeof(CategoryPage),
					BoxVisibleProperty = false,
					IsVisibleProperty = true,
					ShowDropDown = false
				};
				objMenuItemList.Add(shareMenuItemDetail);
				objExpandedMenuItemList.Add(shareMenuItemDetail);

				var rateMenuItemDetail = new MenuItem(
				   "",
					"Rate App",
					"",
					"")
				{
					color = Color.White,
					TargetType = typeof(CategoryPage),
					BoxVisibleProperty = false,
					IsVisibleProperty = true,
					ShowDropDown = false
				};
				objMenuItemList.Add(rateMenuItemDetail);
				objExpandedMenuItemList.Add(rateMenuItemDetail);
				// Shows the displayed list; later toggles rebuild it from objMenuItemList.
				Menu.ItemsSource = objExpandedMenuItemList;
			}
			catch { }
		}

		/// <summary>
		/// Casts the event args to MenuModel. Only a non-null result is saved, but bindMenu runs
		/// either way, so a failed cast still shows the footer items.
		/// </summary>
		void objMenuViewModel_GetNetworkFeedHandle(object sender, EventArgs e)
		{
			try
			{
				var objMenuModel = e as Model.MenuModel;
				if (objMenuModel != null)
					DependencyService.Get<ISessionService>().SaveMenuoffData(objMenuModel, "MenuAppPancake");
				bindMenu(objMenuModel);
			}
			catch { }
		}

		/// <summary>
		/// Runs the same load steps as SetContents; the task completes once the work is queued on
		/// the main thread, not once the menu has been bound.
		/// </summary>
		private async Task LoadMenuAsync()
		{
			await Task.Delay(100);
			Device.BeginInvokeOnMainThread(() =>
			{
				var menuData = DependencyService.Get<ISessionService>().GetSaveMenuoffData("MenuAppPancake");
				if (menuData != null)
				{
					this.bindMenu(menuData);
					return;
				}

				objMenuViewModel.GetNetworkFeedHandle += new EventHandler(objMenuViewModel_GetNetworkFeedHandle);
				objMenuViewModel.GetMenuData("MenuFolder", "MenuAppPancake", "app", "");
			});
		}
    }
}
