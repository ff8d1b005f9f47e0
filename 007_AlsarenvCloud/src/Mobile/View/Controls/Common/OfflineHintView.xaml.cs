/*
 * A ContentView whose content is built entirely by its compiled XAML, which the constructor loads.
 */
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OfflineHintView : ContentView
	{
		public OfflineHintView()
		{
			InitializeComponent();
		}
	}
}
