using Alsaren.vCloud.Common.Client;
using Alsaren.vCloud.Mobile.View.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Account.AssignTerminal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddNewTerminalPage : PrimaryContentPage
    {
    }
}
