/*
 * A Button subtype that adds no members and behaves exactly like Button.
 */
using Xamarin.Forms;

namespace vCloud.Controls
{
    public class ShareButton : Button
    {
    }
}
