/*
 * Code-behind for a compiled XAML page whose constructor only loads its markup.
 */
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Chat;

/// <summary>
///  联系人资料页面
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ContactProfilePage : PrimaryContentPage
{
	public ContactProfilePage()
	{
		// Builds the controls declared in XAML, so they exist only after this call.
		InitializeComponent();
	}
}
