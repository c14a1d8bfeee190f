/*
 * Switch subclass with no members of its own; behaves as Switch.
 */
using Xamarin.Forms;

namespace CalriNor.Controls
{
    public class ExtendedSwitch : Switch
    {
    }
}
