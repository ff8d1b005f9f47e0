/*
 * Code-behind for a XAML view compiled at build time; it only loads its markup.
 */
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ReportDesignSummaryView
	{
		public ReportDesignSummaryView()
		{
			// Creates the controls declared in the paired XAML file.
			InitializeComponent();
		}
	}
}
