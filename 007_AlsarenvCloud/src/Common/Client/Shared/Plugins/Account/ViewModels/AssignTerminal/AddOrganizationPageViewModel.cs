/*
 * Collects a name and a description for a new organization in a modal page and passes them to the
 * AddNewTerminalViewModel it was built with. The submit command stays disabled until both strings
 * are non-empty, and each property setter re-raises the command's can-execute check so the button
 * follows the input. On submit, the parent view model must accept the name first and then the
 * description. A rejection shows a hint and keeps the page open; only when both pass is the
 * organization added and the base submit run.
 */
using System.ComponentModel;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal
{
    public class AddOrganizationPageViewModel : ModalPageViewModel, IAddOrganizationPageViewModel
    {
        private readonly AddNewTerminalViewModel _addNewTerminalViewModel;

        public AddOrganizationPageViewModel(AddNewTerminalViewModel addNewTerminalViewModel)
        {
            _addNewTerminalViewModel = addNewTerminalViewModel;
            SubmitCommand = new ButtonCommand(OnExecuteSubmitCommand, "Submit", CanSubmitExecuted);
        }

        private bool CanSubmitExecuted(object o)
        {
            // Null and empty both disable submit, but whitespace-only text counts as filled: a
            // description of a single space enables the button.
            return !string.IsNullOrEmpty(_organizationName) && !string.IsNullOrEmpty(_organizationDescription);
        }

        protected override void OnExecuteSubmitCommand(object o)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            // The name is checked before the description, so when both are rejected only the name
            // hint appears.
            if (!_addNewTerminalViewModel.CheckOrganizationName(OrganizationName))
            {
                uiManager.ShowHintMessage("ExistOrganizationName");
            }
            else if (!_addNewTerminalViewModel.CheckOrganizationDescription(OrganizationDescription))
            {
                uiManager.ShowHintMessage("ExistOrganizationDescription");
            }
            else
            {
                var organizationInfo = new OrganizationInfo()
                {
                    OrganizationName = OrganizationName,
                    Description = OrganizationDescription
                };
                _addNewTerminalViewModel.AddNewOrganization(organizationInfo);
                // Reached only after the organization has been handed to the parent; both
                // rejection branches skip the base submit.
                base.OnExecuteSubmitCommand(o);
            }
        }

        private string _organizationName;

        public string OrganizationName
        {
            get { return _organizationName; }
            set
            {
                if (_organizationName != value)
                {
                    _organizationName = value;
                    OnPropertyChanged("OrganizationName");
                    SubmitCommand.OnCanExecuteChanged();
                }
            }
        }

        private string _organizationDescription;

        public string OrganizationDescription
        {
            get { return _organizationDescription; }
            set
            {
                if (_organizationDescription != value)
                {
                    _organizationDescription = value;
                    OnPropertyChanged("OrganizationDescription");
                    SubmitCommand.OnCanExecuteChanged();
                }
            }
        }
    }
}
