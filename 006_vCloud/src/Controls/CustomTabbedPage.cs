/*
 * A tabbed page whose tab bar has a white background and blue text.
 */
using Xamarin.Forms;

namespace vCloud.Controls
{
  public class CustomTabbedPage : TabbedPage
  {
        public CustomTabbedPage()
    {
            BarBackgroundColor = Color.FromHex("#ffffff");
            BarTextColor = Color.FromHex("#347ab8");
        }
    }
}
