/*
 * A Common.TabbedView subclass whose XAML markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Account.AssignTerminal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CoverImageItemView : Common.TabbedView
	{
        /// <summary>
        /// InitializeComponent loads the controls declared in the XAML.
        /// </summary>
        public CoverImageItemView() =>
            InitializeComponent();
	}
}
