/*
 * A tappable cell whose click handler flips the IsSelected flag of the option view model bound to
 * it, so one cell serves both organization and terminal option lists.
 */
using System;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckableItemCell : Alsaren.vCloud.Mobile.View.Controls.Common.TabbedView
    {
        public CheckableItemCell()
        {
            InitializeComponent();
        }

        private void TabbedView_Click(object sender, EventArgs e)
        {
            // Pattern matching tests the bound type; any other binding context, including null, is
            // ignored and the click does nothing.
            if (this.BindingContext is OrganizationOptionViewModel organizationOptionViewModel)
            {
                organizationOptionViewModel.IsSelected = !organizationOptionViewModel.IsSelected;
            }
            else if(this.BindingContext is TerminalOptionViewModel terminalOptionViewModel)
            {
                terminalOptionViewModel.IsSelected = !terminalOptionViewModel.IsSelected;
            }
        }
    }
}
