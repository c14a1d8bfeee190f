using Xamarin.Forms;

namespace CalriNor.Controls
{
    /// <summary>
    /// The search box; its renderer calls InvokeCompleted when the keyboard's search key is pressed.
    /// </summary>
    public class ExtendedSearchEntry : Entry
    {
        public void InvokeCompleted()
        {
            ((IEntryController)this).SendCompleted();
        }
    }
}
