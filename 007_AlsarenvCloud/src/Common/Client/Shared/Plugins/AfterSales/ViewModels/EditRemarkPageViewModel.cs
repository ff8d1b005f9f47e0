/*
 * Backs a modal page for editing one terminal's remark fields. The constructor copies the
 * terminal's id, name and remark values from the supplied ServiceTerminalViewModel into private
 * fields, and the bound properties edit only those copies, so nothing reaches the terminal before
 * submit. Submitting sends the trimmed values to IRemoteManagementManager. Only when that call
 * reports success does the page write the new remark back onto the terminal, refresh its display
 * name and run the base submit handler. A failed update shows a hint, an exception is logged, and
 * IsBusy is cleared in every case.
 */
using System;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Configuration;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    internal class EditRemarkPageViewModel : ModalPageViewModel, IEditRemarkPageViewModel
    {
        #region 字段

        /// <summary>
        /// Terminal id captured at construction; it is the key passed to the update call.
        /// </summary>
        private string _id;
        private string _name;
        private string _country;
        private string _province;
        private string _agentName;
        private string _hospitalName;
        private string _otherRemark;

        /// <summary>
        /// Source row for the edit; its Terminal is changed in place after a successful save, and
        /// the reference is cleared in DoDispose.
        /// </summary>
        private ServiceTerminalViewModel _terminalViewModel;
        #endregion

        #region 属性

        public string Name
        {
            get => _name;
            set
            {
                // Notifies only on a real change, so assigning the same string again raises no
                // PropertyChanged.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(() => Name);
                }
            }
        }

        /// <summary>
        /// 国家
        /// </summary>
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
        /// <summary>
        /// 省份
        /// </summary>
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

        /// <summary>
        /// 代理商
        /// </summary>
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
        /// <summary>
        /// 医院
        /// </summary>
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

        /// <summary>
        /// 其他备注
        /// </summary>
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
        #endregion

        #region 构造方法

        public EditRemarkPageViewModel(ServiceTerminalViewModel terminalViewModel)
        {
            _terminalViewModel = terminalViewModel;

            // Values go straight into the backing fields rather than through the properties, so
            // building the page raises no change notifications; Terminal and its RemarkInfo must
            // be non-null here.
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
        #endregion

        /// <summary>
        /// This handler is async void, so the whole body is wrapped in try/catch and a failure in
        /// the awaited update is logged instead of escaping the command.
        /// </summary>
        protected override async void OnExecuteSubmitCommand(object o)
        {
            try
            {
                IsBusy = true;
                var uiManager = AppManager.Instance.GetManager<IUIManager>();

                // Every non-null field is trimmed; a null field is kept as null.
                var remarkInfo = new TerminalRemark()
                {
                    Country = _country?.Trim(),
                    Province = _province?.Trim(),
                    AgentName = _agentName?.Trim(),
                    HospitalName = _hospitalName?.Trim(),
                    OtherRemark = _otherRemark?.Trim()
                };
                var manager = AppManager.Instance.GetManager<IRemoteManagementManager>();
                bool result = await manager.UpdateTerminalRemarkAsync(_id, remarkInfo);
                if (result)
                {
                    uiManager.ShowHintMessage("ChangeTerminalInfoSuccess");
                    // The local remark is replaced only after the server accepted it, so a
                    // rejected update leaves the terminal's shown remark as it was.
                    _terminalViewModel.Terminal.RemarkInfo = remarkInfo;
                    // DisplayName is read from the terminal again right after RemarkInfo is
                    // replaced, so the row picks up the terminal's current value.
                    _terminalViewModel.DisplayName = _terminalViewModel.Terminal.DisplayName;
                    // The base submit handler runs only on the success path.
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
                // Runs after success, failure and exception alike, so the busy flag cannot stay
                // set.
                IsBusy = false;
            }
        }

        protected override void DoDispose()
        {
            // Drops the reference to the terminal row before the base disposal runs.
            _terminalViewModel = null;
            base.DoDispose();
        }
    }
}
