namespace CalriNor.Common
{
    public static class AppConstant
    {
        /// <summary>Unit id of the banner in vertical video cards; the ad stays hidden until it loads.</summary>
        public static string BANNER_AD_UNIT_ID = "";
    }
}
