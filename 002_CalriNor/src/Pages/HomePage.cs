using Xamarin.Forms;

namespace CalriNor.Pages
{
    /// <summary>
    /// The home screen (top news).
    /// </summary>
    public class HomePage : ContentPage
    {
        public HomePage() : this("")
        {
        }

        public HomePage(string GASource)
        {
        }
    }
}
