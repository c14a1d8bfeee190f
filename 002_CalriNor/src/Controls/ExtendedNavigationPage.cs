/*
 * Navigation page subclass that only passes the root page on.
 */
using Xamarin.Forms;

namespace CalriNor.Controls
{
    public class ExtendedNavigationPage : NavigationPage
    {
        public ExtendedNavigationPage(Page root) : base(root)
        {
        }
    }
}
