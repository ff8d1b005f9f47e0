/*
 * Declares a markup-compiled tab control whose constructor only builds the visual tree defined in
 * its XAML.
 */
using System.CodeDom.Compiler;
using Alsaren.vCloud.Mobile.Utilities.Converts;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Alsaren.vCloud.Mobile.ViewModel;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Alsaren.vCloud.Mobile.View.Controls.LoginAndRegister
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EmailRegisterView : ControlTab
	{
		public EmailRegisterView()
		{
			// Loads the compiled XAML, so any elements named in the markup can only be used after
			// this call.
			InitializeComponent();
		}
	}
}
