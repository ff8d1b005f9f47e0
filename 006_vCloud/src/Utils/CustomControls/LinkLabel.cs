/*
 * LinkLabel derives from the Xamarin.Forms Label and adds no members or behaviour of its own.
 */
using Xamarin.Forms;

namespace vCloud.Utils.CustomControls
{
    public class LinkLabel : Label
    {
        public LinkLabel()
        {
        }
    }
}
