/*
 * Code-behind for a Xamarin.Forms view whose layout and bindings live in its paired XAML, compiled
 * at build time.
 */
namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
    using Alsaren.vCloud.Mobile.View.Controls.Common;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Alsaren.vCloud.Mobile.Utilities;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportDesignTitleView : ContentView
    {
        public ReportDesignTitleView()
        {
            // Builds the XAML-declared children, so it must run before any named element is used.
            this.InitializeComponent();
        }
    }
}
