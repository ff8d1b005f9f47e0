/*
 * A XAML-compiled page that calls SetPageOpenedState on its ReportsList element with false when it
 * appears and with true when it disappears, each time after the base handler runs.
 */
using Alsaren.vCloud.Mobile.Utilities.Converts;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Alsaren.vCloud.Mobile.View.Controls.Remedical;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using View = Xamarin.Forms.View;

namespace Alsaren.vCloud.Mobile.View.Pages.Remedical
{
	[XamlCompilation( XamlCompilationOptions.Compile )]
	public partial class ShareReportsPage:PrimaryContentPage
	{
		public ShareReportsPage()
		{
			// Builds the XAML-defined content, which creates the ReportsList element that both
			// lifecycle overrides use.
			InitializeComponent();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			ReportsList.SetPageOpenedState( false );
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			ReportsList.SetPageOpenedState( true );
		}
	}
}
