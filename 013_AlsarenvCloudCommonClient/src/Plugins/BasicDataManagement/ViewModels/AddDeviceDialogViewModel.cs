/*
 * Backs the dialog that either registers a new terminal or edits an existing one, depending on
 * which constructor runs. Both constructors resolve the device and organization managers and fill
 * NewTerminalViewModel, the one object the form edits and OnSubmit sends. OnSubmit first validates
 * the description and organization name. On create it also checks the password and calls Create.
 * On update it enforces a 30-character limit, renames the organization, writes operation logs and
 * calls Update. The returned status becomes a localized hint key, and only Ok triggers
 * MacViewCallback, the manager's data-updated notification and the base submit handling.
 */
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal;
using Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Models;
using TerminalStatus = Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients.TerminalStatus;

namespace Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.ViewModels
{
    public class AddDeviceDialogViewModel : BasicDataManagementDialogBase, IAddDeviceDialogViewModel
    {
        /// <summary>
        /// Resolved in Initialize from AppManager; OnSubmit uses it for Create, Update and the
        /// data-updated notification after success.
        /// </summary>
        private IDeviceManagementManager _deviceManager;
        /// <summary>
        /// Used only on the update path, to rename the terminal's organization.
        /// </summary>
        private IOrganizationInfoManager _organizationManager;
        /// <summary>
        /// New Terminal View model
        /// </summary>
        public NewTerminalModel NewTerminalViewModel { get; private set; }
        /// <summary>
        /// Terminal View model
        /// </summary>
        public TerminalModel TerminalViewModel { get; private set; }
        /// <summary>
        /// Backing field for TerminalImage; the setter raises a change notification so a replaced
        /// image model reaches bound views.
        /// </summary>
        private TeminalImageViewModel _terminalImage;

        public TeminalImageViewModel TerminalImage
        {
            get { return _terminalImage; }
            set 
            { 
                _terminalImage = value;
                OnPropertyChanged(nameof(TerminalImage));
            }
        }
        /// <summary>
        /// Use this constructor when creating a new terminal
        /// </summary>
        public AddDeviceDialogViewModel() : base(true)
        {
            // Managers are resolved before the model exists; a new terminal starts assigned to the
            // user and with live support on.
            Initialize();
            NewTerminalViewModel = new NewTerminalModel() { AssignedToUser = true, SupportLive = true };
        }
        /// <summary>
        /// Use this constructor when update an existing terminal
        /// </summary>
        /// <param name="terminalViewModel"></param>
        public AddDeviceDialogViewModel(TerminalModel terminalViewModel) : base(false)
        {
            Initialize();
            // The original model is kept unchanged and edits go to the copy in
            // NewTerminalViewModel. Password fields are not copied, and the update path never
            // checks them.
            TerminalViewModel = terminalViewModel;
            NewTerminalViewModel = new NewTerminalModel()
            {
                Id = terminalViewModel.Id,
                Name = terminalViewModel.Name,
                Description = terminalViewModel.Description,
                SerialNumber = terminalViewModel.SerialNumber,
                SupportLive = terminalViewModel.SupportLive,
                OrganizationId = terminalViewModel.OrganizationId,
                OrganizationName = terminalViewModel.OrganizationName,
                Model=terminalViewModel.Model
            };
        }
        /// <summary>
        /// Shared by both constructors: creates a fresh image view model and fetches both managers
        /// from AppManager.Instance.
        /// </summary>
        private void Initialize()
        {
            TerminalImage = new TeminalImageViewModel();
            _deviceManager = AppManager.Instance.GetManager<IDeviceManagementManager>();
            _organizationManager = AppManager.Instance.GetManager<IOrganizationInfoManager>();
        }
        private bool ValidateProperties()
        {
            // Because of the Trim, whitespace-only values count as empty, and the null-conditional
            // makes a null value fail the same way.
            if (string.IsNullOrEmpty(NewTerminalViewModel.Description?.Trim()))
            {
                UiManager.ShowHintMessage("UsNameCannotBeNull");
                return false;
            }
            if (string.IsNullOrEmpty(NewTerminalViewModel.OrganizationName?.Trim()))
            {
                UiManager.ShowHintMessage("HospitalCannotBeNull");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Runs as async void, so exceptions from Create or Update do not reach the caller of the
        /// command. A failed check shows a hint and returns before any manager is called.
        /// </summary>
        protected override async void OnSubmit(object obj)
        {
            if (!ValidateProperties()) return;
            if (IsCreateNew)
            {
                // A new terminal is created
                if (!ValidatePassword()) return;
                // The password is checked only after the common field checks pass, so the first
                // rule that fails decides which hint appears.
                CreateTerminalResult Status = await _deviceManager.Create(NewTerminalViewModel);
                ShowHintMessage(Status.Status);
                // The status hint is shown before this check; only Ok refreshes the caller,
                // notifies listeners and completes the submit.
                if (Status.Status == TerminalStatus.Ok)
                {
                    MacViewCallback?.Invoke();
                    _deviceManager.OnDataUpdatedSuccessfully();
                    OnExecuteSubmitCommand(obj);
                }
            }
            else
            {
                //  an existing terminal is modified
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                var OrganizationName = NewTerminalViewModel.OrganizationName;
                var Description = NewTerminalViewModel.Description;
                if (!string.IsNullOrEmpty(Description) && !string.IsNullOrEmpty(OrganizationName))
                {
                    // Lengths are measured after trimming, so a 31-character name fails while "
                    // abc  " counts as 3. The check runs only when both values are non-empty.
                    if (OrganizationName.Trim().Length > 30 || Description.Trim().Length > 30)
                    {
                        uiManager.ShowHintMessage(TranslateHelper.Translate("MaxLength"));
                        return;
                    }
                }

                if (!string.IsNullOrEmpty(NewTerminalViewModel.OrganizationId) && !string.IsNullOrEmpty(NewTerminalViewModel.OrganizationName))
                {
                    // The organization description is overwritten with its name before the rename
                    // request; with no organization id the rename is skipped.
                    NewTerminalViewModel.OrganizationDescription = NewTerminalViewModel.OrganizationName;
                    _organizationManager.ModifyOrganization(NewTerminalViewModel.OrganizationId, NewTerminalViewModel.OrganizationName, NewTerminalViewModel.OrganizationDescription);
                }
                Logger.WriteUserOperationLog("Updated the organization to " + NewTerminalViewModel.OrganizationName, "");
                Logger.WriteUserOperationLog("Updated the devive name to " + NewTerminalViewModel.Name, "");

                // The terminal update is sent only after the organization rename and the two log
                // entries.
                TerminalStatus status = await _deviceManager.Update(NewTerminalViewModel);
                ShowHintMessage(status);
                if (status == TerminalStatus.Ok)
                {
                    MacViewCallback?.Invoke();
                    _deviceManager.OnDataUpdatedSuccessfully();
                    OnExecuteSubmitCommand(obj);
                }
            }
        }
        /// <summary>
        /// Shows a hint message based on "status"
        /// </summary>
        /// <param name="status"></param>
        private void ShowHintMessage(TerminalStatus status)
        {
            var message = string.Empty;
            // Ok picks the create or edit success key from IsCreateNew; Unknown shows nothing; a
            // status with no case here reaches ShowHintMessage with an empty key.
            switch (status)
            {
                case TerminalStatus.Ok:
                    message = IsCreateNew ? "AddTerminalSuccessfully" : "EditTerminalSuccessfully";
                    break;
                case TerminalStatus.DuplcatedName:
                    message = "TerminalNameDuplicated";
                    break;
                case TerminalStatus.ExccedMaxLimit:
                    message = "ExccedMaxLimit";
                    break;
                case TerminalStatus.Unknown:
                    return;
            }

            UiManager.ShowHintMessage(message.ToString());
        }
        private bool ValidatePassword()
        {
            // Passwords must match and be 6 to 20 characters inclusive; a null password is
            // invalid.
            if (NewTerminalViewModel.Password != NewTerminalViewModel.ConfirmPassword)
            {
                UiManager.ShowHintMessage("ConfirmPasswordNotMatch");
                return false;
            }
            if (NewTerminalViewModel.Password == null || NewTerminalViewModel.Password.Length < 6 || NewTerminalViewModel.Password.Length > 20)
            {
                UiManager.ShowHintMessage("PasswordIsInvalid");
                return false;
            }
            return true;
        }
    }
}
