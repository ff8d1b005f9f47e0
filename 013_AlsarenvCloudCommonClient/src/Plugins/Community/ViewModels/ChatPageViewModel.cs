/*
 * Handles QR codes scanned from the chat page. An account code is rejected if it belongs to the
 * signed-in account. Otherwise the user's detail is fetched, and either a contact profile page or
 * a hint is shown. A terminal code is first matched against the locally held terminal list and
 * then sent to the account manager for assignment. A code that is not a terminal goes on to an
 * existence check, which opens the add-terminal page. IsBusy is raised around these awaited calls
 * and cleared in finally blocks.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class ChatPageViewModel : ViewModel
    {
        readonly IContactsManager _contactsManager;
        readonly IUIManager _uiManager;
        readonly IAccountManager _accountManager;

        bool _isBusy;

        public virtual ContactsTabViewModel ContactsTab { get; }
        public ChatTabViewModel ChatTab { get; }

        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                // Notifies only on a real change, so the repeated false assignments after a lookup
                // raise a single notification.
                if (_isBusy != value)
                {
                    _isBusy = value;
                    OnPropertyChanged(() => IsBusy);
                }
            }
        }

        public ChatPageViewModel() : base()
        {
            // The three managers are resolved once from the AppManager singleton when the view
            // model is built and are reused by every handler.
            _contactsManager = AppManager.Instance.GetManager<IContactsManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            // Both tabs are created and owned here, and DoDispose disposes them.
            ContactsTab = new ContactsTabViewModel(false);
            ChatTab = new ChatTabViewModel();
        }

        /// <summary>
        /// Async void: exceptions from the lookup or page display are logged here and the busy flag
        /// is cleared.
        /// </summary>
        public async void OnScanAccountQrcode(string accountId, string accountName)
        {
            var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            // Scanning your own code shows a hint and returns before the busy flag is set or any
            // lookup is made.
            if (localDataManager.AccountId == accountId)
            {
                _uiManager.ShowHintMessage("TipYourSelf");
                return;
            }
            try
            {
                IsBusy = true;
                var result = await _contactsManager.GetUserDetailAsync(accountId);
                // A null detail is treated as an unknown account rather than as an error.
                if (result != null)
                {
                    await _uiManager.ShowPageAsync<IContactProfilePageViewModel>(new ContactProfilePageViewModel(accountId, accountName, null, false, result));
                    IsBusy = false;
                }
                else
                {
                    IsBusy = false;
                    _uiManager.ShowHintMessage("AccountNotExist");
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged; because the method is async void, nothing reaches
                // the caller.
                Logger.WriteLineError(string.Format("Scan account qrcode Failed, ex:{0}", ex));
            }
            finally
            {
                IsBusy = false;
            }
        }

        protected override void DoDispose()
        {
            ContactsTab.Dispose();
            ChatTab.Dispose();
        }

        public void OnScanTerminalQrCode(string terminalName)
        {
            // The scanned terminal name is used directly as the unique id for assignment.
            AssignTerminalByUniqueId(terminalName);
        }

        private async void AssignTerminalByUniqueId(string uniqueId)
        {
            try
            {
                // The local list is checked first, so a code that is already assigned never
                // triggers a server request.
                if (CheckAssignTerminal(uniqueId))
                {
                    _uiManager.ShowHintMessage("ExistInTerminalList");
                    return;
                }
                IsBusy = true;
                AssignTerminalResult result = await _accountManager.AssignTerminalByUniqueIdAsync(uniqueId);
                // Success opens the settings page only when CanEditInfo is true. NotTerminal falls
                // back to an existence check. Any result not named here shows the timeout hint.
                switch (result.Result)
                {
                    case AssignResult.Success:
                        _uiManager.ShowHintMessage("AssignTerminalSuccess");
                        if (result.CanEditInfo)
                            await _uiManager.ShowPageAsync<ITerminalSettingPageViewModel>(new TerminalSettingPageViewModel(uniqueId));
                        else
                            return;
                        break;
                    case AssignResult.NotTerminal:
                        // Awaited so that the busy flag stays set until the existence check and
                        // its page have finished.
                        await SearchTerminalIsExist(uniqueId);
                        return;
                    case AssignResult.NoPermission:
                        _uiManager.ShowHintMessage("AssignTerminalFail");
                        return;
                    case AssignResult.ExistIntermianlList:
                        _uiManager.ShowHintMessage("ExistInTerminalList");
                        break;
                    default:
                        _uiManager.ShowHintMessage("RequestTimeOut");
                        return;
                }
                return;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Create terminal Failed, ex:{0}", ex));
            }
            finally
            {
                // Runs on every exit, including the early duplicate return taken before the flag
                // was set, where it is a no-op.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Matches the scanned code against the unique codes ignoring case; an empty or null
        /// terminal list gives false.
        /// </summary>
        bool CheckAssignTerminal(string terminalName)
        {
            var allTerminals = _accountManager.Terminals?.ToList();
            var terminal = allTerminals?.Find(x => x.UniqueId?.ToLower() == terminalName.ToLower());
            if (terminal != null && terminal != default(TerminalInfo))
                return true;
            return false;
        }

        private async Task SearchTerminalIsExist(string terminalName)
        {
            try
            {
                var result = await _accountManager.IsTerminalExistingAsync(terminalName);
                // Exist and NotExist open the same page and differ only in the constructor's third
                // argument; any other result shows the timeout hint.
                switch (result)
                {
                    case CheckResult.Exist:
                        await _uiManager.ShowPageAsync<IAddNewTerminalViewModel>(new AddNewTerminalViewModel(terminalName, true, true) { UseOldAssignTerminalSulotion = true }, false, false);
                        return;
                    case CheckResult.NotExist:
                        await _uiManager.ShowPageAsync<IAddNewTerminalViewModel>(new AddNewTerminalViewModel(terminalName, true, false) { UseOldAssignTerminalSulotion = true }, false, false);
                        return;
                    default:
                        _uiManager.ShowHintMessage("RequestTimeOut");
                        return;
                }
            }
            catch (Exception ex)
            {
                // There is no finally here; the busy flag is cleared by the calling method's
                // finally block.
                Logger.WriteLineError(string.Format("Create terminal Failed, ex:{0}", ex));
            }
        }
    }
}
