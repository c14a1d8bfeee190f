/*
 * Models the home page reply: a list of sections, single b-prefixed values, and separate
 * interstitial and head-banner listing ad unit ids for Android and iOS, on top of the shared
 * status fields.
 */
using System.Collections.Generic;

namespace CalriNor.Model
{
    public class HomePageModel : APIStatus
    {
        public List<SectionsModel> sectionsModel { get; set; }
        public string bimage { get; set; }
        public string burl { get; set; }
        public string bname { get; set; }
        public string bstatus { get; set; }
        public string bid { get; set; }
        public string Android_InterstitialUnitId { get; set; }
        public string IOS_InterstitialUnitId { get; set; }
        public string Android_HeadBanner_ListingUnitId { get; set; }
        public string iOS_HeadBanner_ListingUnitId { get; set; }
    }
}
