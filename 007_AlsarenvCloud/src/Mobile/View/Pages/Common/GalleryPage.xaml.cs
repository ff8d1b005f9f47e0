/*
 * Code-behind for a page that lets the user pick several album photos at once. The layout comes
 * from compiled XAML, and other behaviour comes from PrimaryContentPage.
 */
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Alsaren.vCloud.Mobile.View.Pages;
using Alsaren.vCloud.Mobile.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Common
{
    /// <summary>
    /// GalleryPage
    /// 多選選取相簿的Page
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GalleryPage : PrimaryContentPage
    {
        public GalleryPage()
        {
            // Creates the XAML-defined controls, so it must run before any of them is used.
            this.InitializeComponent();
        }
    }
}
