/*
 * Represents one assigned terminal in a list. It holds the terminal's display fields, whether the
 * current account created it, and commands to open its info page or remove the assignment. The
 * constructor compares the creator id with the current account's id to set IsCreator, and hides
 * the remove button for visitors. Removal runs on a thread-pool task that rechecks visitor status
 * and brackets the remote call with the BeginAction and EndAction callbacks. It then reports
 * success or failure as a hint and logs any exception. The info command looks the terminal up
 * again in the account manager's current list instead of using the stored fields.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal
{
    public class MyTerminalItemViewModel : DeletedViewModel
    {
        private readonly IUIManager _uiManager;
        private readonly IAccountManager _accountManager;

        /// <summary>
        /// beginAction and endAction are passed to the base constructor; removal later invokes
        /// BeginAction and EndAction, each with a null check.
        /// </summary>
        public MyTerminalItemViewModel(string terminalId, string terminalName, string terminalDisplayInfo, string organizationDisplayInfo, string creator, DateTime time, string terminalModel, Action beginAction, Action endAction) : base(beginAction, endAction)
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();

            var creatorId = _accountManager.CurrentAccountDetail.Id;
            // String equality here is ordinal and case-sensitive, so an id that differs only in
            // case leaves IsCreator false; the flag is set once and not refreshed if the account
            // changes.
            if(creatorId == creator)
            {
                IsCreator = true;
            }

            TerminalModel = terminalModel;
            TerminalName = terminalName;
            CreateTime = time;
            TerminalDisplayInfo = terminalDisplayInfo;
            TerminalId = terminalId;
            OrganizationDisplayInfo = organizationDisplayInfo;

            ChangeTerminalInfoCommand = new RelayCommand(OnShowTerminalInfoCommand);

            // No can-execute delegate is given, so at the UI the only gate is visibility, fixed
            // when the item is constructed.
            RemoverUserTerminalCommand = new ButtonCommand(OnRemoverUserTerminal, "", null)
            {
                IsVisible = !_accountManager.IsVisitor
            };
        }

        private void OnRemoverUserTerminal(object o)
        {
            // The command returns at once, and the visitor check, the remote call and the hints
            // all run inside this thread-pool task.
            Task.Run(async () =>
            {
                try
                {
                    // Rechecked at run time because the button's visibility was decided at
                    // construction and the command can still be executed directly.
                    if (_accountManager.IsVisitor)
                    {
                        _uiManager.ShowHintMessage(TranslateHelper.Translate("NoAuthority"));
                        return;
                    }

                    BeginAction?.Invoke();
                    var result = await _accountManager.RemoveAssigedTerminalAsync(TerminalId);
                    EndAction?.Invoke();

                    // Any result other than Success shows the failure hint.
                    if (result == AssignResult.Success)
                    {
                        _uiManager.ShowHintMessage("RemoveTerminalSuccess");
                    }
                    else
                    {
                        _uiManager.ShowHintMessage("RemoveTerminalFail");
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are only logged; the user gets no hint for them.
                    Logger.WriteLineError($"{ex}");
                }
                finally
                {
                    EndAction?.Invoke();
                }
            });
        }

        private void OnShowTerminalInfoCommand()
        {
            // Matches by id against the account manager's current Terminals, so a terminal that
            // has gone since this item was built reports TerminalNotExist instead of opening stale
            // data.
            var terminalInfo = _accountManager.Terminals.FirstOrDefault(x => x.Id == TerminalId);
            if(terminalInfo == null)
            {
                _uiManager.ShowHintMessage("TerminalNotExist");
                return;
            }

            // The page task is not awaited; the method returns as soon as the page is requested.
            _uiManager.ShowPageAsync<ITerminalInfoPageViewModel>(new TerminalInfoPageViewModel(terminalInfo), false, false);
        }

        private string _terminalDisplayInfo;

        public string TerminalDisplayInfo
        {
            get { return _terminalDisplayInfo; }
            set
            {
                if(_terminalDisplayInfo != value)
                {
                    _terminalDisplayInfo = value;
                    OnPropertyChanged("TerminalDisplayInfo");
                }
            }
        }

        private bool _isCreator;

        public bool IsCreator
        {
            get { return _isCreator; }
            set
            {

                if(_isCreator != value)
                {
                    _isCreator = value;
                    OnPropertyChanged("IsCreator");
                }
            }
        }

        public string TerminalId { get; set; }

        private string _organizationDisplayInfo;

        public string OrganizationDisplayInfo
        {
            get { return _organizationDisplayInfo; }
            set
            {
                if(_organizationDisplayInfo != value)
                {
                    _organizationDisplayInfo = value;
                    OnPropertyChanged("OrganizationDisplayInfo");
                }
            }
        }

        private string _terminalModel;
        public string TerminalModel
        {
            get { return _terminalModel; }
            set
            {
                if(_terminalModel != value)
                {
                    _terminalModel = value;
                    OnPropertyChanged("TerminalModel");
                }
            }
        }
        /// <summary>
        /// Set only in the constructor and raises no change notification, unlike the other display
        /// fields.
        /// </summary>
        public string TerminalName { get;}

        /// <summary>The terminal's unique code (the code a user types or scans to assign it).</summary>
        public string TerminalUniqueCode { get; set; }

        /// <summary>The terminal's live view model: cover, online state and the cover tap that plays its live video.</summary>
        public TerminalViewModel Terminal { get; set; }
        public DateTime CreateTime { get; set; }
        public ButtonCommand RemoverUserTerminalCommand { get; set; }
        public RelayCommand ChangeTerminalInfoCommand { get; }
    }
}
