/*
 * Code-behind for a page whose XAML markup is compiled ahead of time.
 */
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Account.AssignTerminal
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class TerminalInfoPage : global::Alsaren.vCloud.Mobile.View.Pages.PrimaryContentPage
	{
		public TerminalInfoPage ()
		{
			// Creates the controls declared in the page's XAML.
			InitializeComponent ();
		}
	}
}
