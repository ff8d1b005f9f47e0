using Xamarin.Forms;

namespace vCloud.Utils.CustomControls
{
    /// <summary>
    /// An entry that the platforms draw without its underline.
    /// </summary>
    public class CustomEntry : Entry
    {
    }
}
