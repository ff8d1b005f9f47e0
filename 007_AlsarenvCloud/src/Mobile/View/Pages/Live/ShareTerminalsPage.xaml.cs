/*
 * Share-terminals page that sets the platform soft keyboard to Resize while it is shown and sets
 * it to Pan when it disappears.
 */
using Syncfusion.ListView.XForms;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Live
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShareTerminalsPage : PrimaryContentPage
    {
        public ShareTerminalsPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            IPlatformManager manager = AppManager.Instance.GetManager<IPlatformManager>();
            // Resize shrinks the page layout when the keyboard opens, keeping the page's inputs
            // above it rather than panning the window.
            manager.KeyboardHelper.SetInputMode(SoftInputMode.Resize);
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IPlatformManager manager = AppManager.Instance.GetManager<IPlatformManager>();
            // Sets Pan as the page leaves, so pages shown afterwards are not left in the Resize
            // mode this page needs.
            manager.KeyboardHelper.SetInputMode(SoftInputMode.Pan);
        }
    }
}
