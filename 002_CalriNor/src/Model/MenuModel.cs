/*
 * Models the menu reply: MenuModel holds two lists of MainMenuModel, one for the main menu and one
 * for the app pancake menu. Each main entry may carry children as SubMenuModel items, and both
 * entry types share the same string fields.
 */
using System;
using System.Collections.Generic;

namespace CalriNor.Model
{
    public class MenuModel:APIStatus
    {
        public List<MainMenuModel> mainMenuModel { get; set; }
        public List<MainMenuModel> apppancakeMenuModel { get; set; }
    }



    public class MainMenuModel
    {
        public string name { get; set; }
        public string url { get; set; }
        public string slug { get; set; }
        public string type { get; set; }
        public string id { get; set; }
        public string icon { get; set; }
        public string location_lattitude { get; set; }
        public string location_longitude { get; set; }
        public string state_id { get; set; }
        public string state_name { get; set; }
        public string state_slug { get; set; }
        /// <summary>
        /// Stays null when a reply gives no children, since nothing here creates the list, so check
        /// it before looping.
        /// </summary>
        public List<SubMenuModel> children { get; set; }
        /// <summary>
        /// A string rather than a bool, so the visibility flag must be compared as text.
        /// </summary>
        public string is_visible_on_front { get; set; }
    }

    public class SubMenuModel
    {
        public string name { get; set; }
        public string url { get; set; }
        public string slug { get; set; }
        public string type { get; set; }
        public string id { get; set; }
        public string icon { get; set; }
        public string location_lattitude { get; set; }
        public string location_longitude { get; set; }
        public string state_id { get; set; }
        public string state_name { get; set; }
        public string state_slug { get; set; }
        public string is_visible_on_front { get; set; }
        /// <summary>
        /// The only field not found in MainMenuModel and the only non-string one; it holds a
        /// System.Type and stays null unless code sets it.
        /// </summary>
        public Type TargetType { get; set; }
    }
}
