/*
 * Backs a modal page that edits the remark fields stored with a service terminal: country,
 * province, agent, hospital and free text. The constructor copies the terminal's id, name and
 * remark into backing fields, bypassing the setters, so no change notifications fire while
 * loading. Submit trims the five remark fields and sends them through the remote management
 * manager. Only a true result writes them back to the terminal, refreshes its display name and
 * runs the base submit step.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    internal class EditRemarkPageViewModel: ModalPageViewModel, IEditRemarkPageViewModel
    {
        /// <summary>
        /// The terminal id is the key for the remark update and is not changed after construction.
        /// </summary>
        private string _id;
        private string _name;
        private string _country;
        private string _province;
        private string _agentName;
        private string _hospitalName;
        private string _otherRemark;
        /// <summary>
        /// The row being edited is updated in place after a successful submit and released in
        /// DoDispose.
        /// </summary>
        private ServiceTerminalViewModel _terminalViewModel;

        /// <summary>
        /// Name is loaded from TerminalName but is not part of the remark sent on submit.
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(() => Name);
                }
            }
        }

        public string Country
        {
            get => _country;
            set
            {
                if (_country != value)
                {
                    _country = value;
                    OnPropertyChanged(() => Country);
                }
            }
        }

        public string Province
        {
            get => _province;
            set
            {
                if (_province != value)
                {
                    _province = value;
                    OnPropertyChanged(() => Province);
                }
            }
        }

        public string AgentName
        {
            get => _agentName;
            set
            {
                if (_agentName != value)
                {
                    _agentName = value;
                    OnPropertyChanged(() => AgentName);
                }
            }
        }

        public string HospitalName
        {
            get => _hospitalName;
            set
            {
                if (_hospitalName != value)
                {
                    _hospitalName = value;
                    OnPropertyChanged(() => HospitalName);
                }
            }
        }

        public string OtherRemark
        {
            get => _otherRemark;
            set
            {
                if (_otherRemark != value)
                {
                    _otherRemark = value;
                    OnPropertyChanged(() => OtherRemark);
                }
            }
        }

        /// <summary>
        /// The terminal and its RemarkInfo must both be non-null, because both are dereferenced
        /// here.
        /// </summary>
        public EditRemarkPageViewModel(ServiceTerminalViewModel terminalViewModel)
        {
            _terminalViewModel = terminalViewModel;
            var terminal = _terminalViewModel.Terminal;
            _id = terminal.Id;
            _name = terminal.TerminalName;
            var remarkInfo = terminal.RemarkInfo;
            _country = remarkInfo.Country;
            _province = remarkInfo.Province;
            _agentName = remarkInfo.AgentName;
            _hospitalName = remarkInfo.HospitalName;
            _otherRemark = remarkInfo.OtherRemark;
        }

        /// <summary>
        /// This is an async void override. Any exception is logged rather than rethrown, and IsBusy
        /// is reset in finally on every path.
        /// </summary>
        protected override async void OnExecuteSubmitCommand(object o)
        {
            try
            {
                IsBusy = true;
                var uiManager = AppManager.Instance.GetManager<IUIManager>();

                // Each non-null field is trimmed before it is sent; a null field is sent as null.
                var remarkInfo = new TerminalRemark
                {
                    Country = _country?.Trim(),
                    Province = _province?.Trim(),
                    AgentName = _agentName?.Trim(),
                    HospitalName = _hospitalName?.Trim(),
                    OtherRemark = _otherRemark?.Trim()
                };

                bool updateResult = await AppManager.Instance.GetManager<IRemoteManagementManager>()
                    .UpdateTerminalRemarkAsync(_id, remarkInfo);

                if (updateResult)
                {
                    uiManager.ShowHintMessage("ChangeTerminalInfoSuccess");
                    // The same trimmed object that was sent becomes the terminal's remark, so the
                    // stored values match what was sent.
                    _terminalViewModel.Terminal.RemarkInfo = remarkInfo;
                    // DisplayName is read again from the terminal after the remark is replaced, so
                    // the row shows the terminal's current display name.
                    _terminalViewModel.DisplayName = _terminalViewModel.Terminal.DisplayName;
                    // The base submit step runs only after success; it is skipped on failure and
                    // when an exception is thrown.
                    base.OnExecuteSubmitCommand(o);
                }
                else
                {
                    uiManager.ShowHintMessage("ChangeTerminalInfoFail");
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Edit Terminal Remark error: {ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Drops the terminal row reference so this page no longer holds it after disposal.
        /// </summary>
        protected override void DoDispose()
        {
            _terminalViewModel = null;
            base.DoDispose();
        }
    }
}
