/*
 * Subclasses the Xamarin.Forms SearchBar without adding any behavior or state.
 */
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    public class CusomSearchBar : SearchBar
    {
        public CusomSearchBar()
        {

        }
    }
}
