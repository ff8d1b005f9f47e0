using Alsaren.vCloud.Common.Client;
using Alsaren.vCloud.Common.Client.Resources;
using Alsaren.vCloud.Mobile.Interface.Common;
using Alsaren.vCloud.Mobile.System;
using Alsaren.vCloud.Mobile.View.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Account.AssignTerminal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddNewTerminalPage : PrimaryContentPage
    {
        /// <summary>
        /// Builds the page for entering a terminal's unique ID; all layout and controls come from
        /// the compiled XAML.
        /// </summary>
        public AddNewTerminalPage()
        {
            // Must run first so the XAML-declared controls exist before any code touches them.
            InitializeComponent();
        }
    }
}
