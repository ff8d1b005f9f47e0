/*
 * Backs a dialog that either adds a new device or edits an existing one, depending on which
 * constructor ran. Both constructors fill NewTerminalModel, which the form edits. OnSubmit checks
 * it, then either checks the password and calls the device manager's Create, or renames the
 * organization and calls Update. The returned TerminalStatus is turned into a localized hint. Only
 * an Ok status runs the callback, tells the device manager that data changed, and completes the
 * submit command.
 */
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels.AssignTerminal;
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.ViewModels
{
    /// <summary>
    /// The bool passed to the base constructor sets IsCreateNew, and OnSubmit and ShowHintMessage
    /// choose their branch from it.
    /// </summary>
    public class AddDeviceDialogViewModel : BasicDataManagementDialogBase, IAddDeviceDialogViewModel
    {
        /// <summary>
        /// The form writes into this model. In edit mode the passed TerminalModel is kept unchanged
        /// in TerminalViewModel, and this class never writes to it.
        /// </summary>
        public NewTerminalModel NewTerminalViewModel { get; private set; }

        public TerminalModel TerminalViewModel { get; private set; }

        private IDeviceManagementManager _deviceManager;

        private IOrganizationInfoManager _organizationManager;

        private TeminalImageViewModel _terminalImage;

        public TeminalImageViewModel TerminalImage
        {
            get => _terminalImage;
            set
            {
                _terminalImage = value;
                OnPropertyChanged(nameof(TerminalImage));
            }
        }

        /// <summary>
        /// Create mode starts with AssignedToUser and SupportLive set to true. Every other field is
        /// left for the user to fill in.
        /// </summary>
        public AddDeviceDialogViewModel() : base(true)
        {
            Initialize();
            NewTerminalViewModel = new NewTerminalModel { AssignedToUser = true, SupportLive = true };
        }

        /// <summary>
        /// Edit mode copies the existing terminal's fields but not Password, ConfirmPassword or
        /// AssignedToUser. The password check only runs in create mode.
        /// </summary>
        public AddDeviceDialogViewModel(TerminalModel terminalViewModel) : base(false)
        {
            Initialize();
            TerminalViewModel = terminalViewModel;
            NewTerminalViewModel = new NewTerminalModel
            {
                //The new Id of new model should be assigned with the id of existing one.
                Id = terminalViewModel.Id,
                Name = terminalViewModel.Name,
                Description = terminalViewModel.Description,
                SerialNumber = terminalViewModel.SerialNumber,
                SupportLive = terminalViewModel.SupportLive,
                OrganizationId = terminalViewModel.OrganizationId,
                OrganizationName = terminalViewModel.OrganizationName,
                Model = terminalViewModel.Model
            };
        }

        /// <summary>
        /// Runs before either constructor builds NewTerminalViewModel. It needs only the AppManager
        /// singleton, not the model.
        /// </summary>
        private void Initialize()
        {
            TerminalImage = new TeminalImageViewModel();
            _deviceManager = AppManager.Instance.GetManager<IDeviceManagementManager>();
            _organizationManager = AppManager.Instance.GetManager<IOrganizationInfoManager>();
        }

        /// <summary>
        /// Trim makes whitespace-only text count as empty, and ?. turns null into an empty result.
        /// Description is checked first, so only one hint is shown even when both fields are blank.
        /// </summary>
        private bool ValidateProperties()
        {
            if (string.IsNullOrEmpty(NewTerminalViewModel.Description?.Trim()))
            {
                UiManager.ShowHintMessage("UsNameCannotBeNull");
                return false;
            }
            else if (string.IsNullOrEmpty(NewTerminalViewModel.OrganizationName?.Trim()))
            {
                UiManager.ShowHintMessage("HospitalCannotBeNull");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validation comes first in both modes. In create mode the password is checked only after
        /// the other fields pass.
        /// </summary>
        protected override async void OnSubmit(object obj)
        {
            if (!ValidateProperties()) return;
            if (IsCreateNew)
            {
                if (!ValidatePassword())
                {
                    return;
                }
                var result = await _deviceManager.Create(NewTerminalViewModel);
                // The hint is shown before the status test, so a failure such as a duplicated name
                // also gives feedback.
                ShowHintMessage(result.Status);
                if (result.Status == Managers.BasicDataManager.AdminClients.TerminalStatus.Ok)
                {
                    MacViewCallback?.Invoke();
                    _deviceManager.OnDataUpdatedSuccessfully();
                    OnExecuteSubmitCommand(obj);
                }
            }
            else
            {
                // The organization is renamed only when both its id and name are present. Its
                // description is set to the same text as the name.
                if (!string.IsNullOrEmpty(NewTerminalViewModel.OrganizationId) && !string.IsNullOrEmpty(NewTerminalViewModel.OrganizationName))
                {
                    NewTerminalViewModel.OrganizationDescription = NewTerminalViewModel.OrganizationName;
                    var updatedHospitalName = _organizationManager.ModifyOrganization(NewTerminalViewModel.OrganizationId,
                                                                                      NewTerminalViewModel.OrganizationName,
                                                                                      NewTerminalViewModel.OrganizationDescription);
                }
                // Both log lines are written before Update runs, so they appear even if the update
                // then fails.
                Logger.WriteUserOperationLog("Updated the organization to " + NewTerminalViewModel.OrganizationName);
                Logger.WriteUserOperationLog("Updated the devive name to " + NewTerminalViewModel.Name);
                var updateResult = await _deviceManager.Update(NewTerminalViewModel);
                ShowHintMessage(updateResult);
                if (updateResult == Managers.BasicDataManager.AdminClients.TerminalStatus.Ok)
                {
                    MacViewCallback?.Invoke();
                    _deviceManager.OnDataUpdatedSuccessfully();
                    OnExecuteSubmitCommand(obj);
                }
            }
        }

        /// <summary>
        /// Each status maps to a message key, and the success key depends on the mode. Unknown
        /// returns without any hint. A status that matches no case still calls ShowHintMessage,
        /// with messageKey left as initialized.
        /// </summary>
        private void ShowHintMessage(Managers.BasicDataManager.AdminClients.TerminalStatus status)
        {
            string messageKey = string.Empty;
            switch (status)
            {
                case Managers.BasicDataManager.AdminClients.TerminalStatus.Ok:
                    messageKey = IsCreateNew ? "AddTerminalSuccessfully" : "EditTerminalSuccessfully";
                    break;
                case Managers.BasicDataManager.AdminClients.TerminalStatus.DuplcatedName:
                    messageKey = "TerminalNameDuplicated";
                    break;
                case Managers.BasicDataManager.AdminClients.TerminalStatus.ExccedMaxLimit:
                    messageKey = "ExccedMaxLimit";
                    break;
                case Managers.BasicDataManager.AdminClients.TerminalStatus.Unknown:
                    return;
            }
            UiManager.ShowHintMessage(messageKey);
        }

        /// <summary>
        /// Password and ConfirmPassword must be equal, and the length must be from 6 to 20
        /// inclusive. For example, "abc" fails, 6 or 20 characters pass, and 21 fail. Two null
        /// values pass the equality test but then fail the length test, because null counts as
        /// length 0.
        /// </summary>
        private bool ValidatePassword()
        {
            if (NewTerminalViewModel.Password != NewTerminalViewModel.ConfirmPassword)
            {
                UiManager.ShowHintMessage("ConfirmPasswordNotMatch");
                return false;
            }
            else if ((NewTerminalViewModel.Password?.Length ?? 0) < 6 || NewTerminalViewModel.Password.Length > 20)
            {
                UiManager.ShowHintMessage("PasswordIsInvalid");
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
