namespace CalriNor.Droid
{
    /// <summary>
    /// Ids of the app's resources in Resources/.
    /// </summary>
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int app = 0x7f020000;
            public const int rounded_email = 0x7f020001;
        }

        public partial class Style
        {
            public const int Theme_Splash = 0x7f050000;
        }
    }
}
