/*
 * A Grid whose layout and children come entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class KeyValueItemView : Grid
	{
		public KeyValueItemView()
		{
			InitializeComponent();
		}
	}
}
