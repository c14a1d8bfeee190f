/*
 * ViewCell subclass with no members of its own; behaves as ViewCell.
 */
using Xamarin.Forms;

namespace CalriNor.Controls
{
    public class ExtendedViewCell : ViewCell
    {
    }
}
