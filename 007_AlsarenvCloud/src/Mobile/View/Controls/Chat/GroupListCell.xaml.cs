/*
 * Code-behind for a XAML-compiled content view whose constructor only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{	
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class GroupListCell : ContentView
	{
		public GroupListCell ()
		{
			InitializeComponent ();
		}
	}
}
