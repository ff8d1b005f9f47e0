/*
 * Code-behind for a Xamarin.Forms view whose layout lives in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Mobile.Utilities;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExamSearchView : ContentView
	{
		public ExamSearchView()
		{
			// Builds the XAML-declared controls, so it must run before they are used.
			InitializeComponent();
		}
	}
}
