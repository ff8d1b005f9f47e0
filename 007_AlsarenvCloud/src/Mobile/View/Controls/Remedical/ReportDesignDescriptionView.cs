/*
 * Code-behind for a Xamarin.Forms content view whose layout is defined in XAML compiled at build
 * time.
 */
namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
	[global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class ReportDesignDescriptionView : global::Xamarin.Forms.ContentView
	{
		public ReportDesignDescriptionView()
		{
			// Builds the XAML-declared child elements; without this call the view would render
			// empty.
			InitializeComponent();
		}
	}
}
