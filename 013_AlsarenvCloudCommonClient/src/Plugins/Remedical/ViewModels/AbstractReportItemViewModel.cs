/*
 * Base view model for one report entry in a list, built from a ReportInfo element-value
 * dictionary. The constructor derives the author name, the report type, the update time and the
 * submitted state, and it sets command visibility from the report type, the login source, the
 * cloud version and the account's features. An asynchronous check, started at the end of the
 * constructor, then decides whether the AI-report edit command stays visible. Opening a report is
 * left to subclasses; sharing by QR code and SMS opens separate page view models for this report's
 * id.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using ClientReportType = Alsaren.vCloud.Common.Client.Managers.vCloudClient.ReportType;
using EnumOrgansMirror = Alsaren.vCloud.Protocol.Infrastructures.EnumOrgans;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public abstract class AbstractReportItemViewModel : DeletedViewModel
    {
        private readonly INewReportManager _reportManager;
        private readonly IPlatformManager _platformManager;
        private readonly IAccountManager _accountManager;
        private IShareManager _shareManager;
        private bool _isSelected;
        private bool _isSubmited;

        private INewReportManager _newReportManager;
        private IvCloudClientManager _cloudClientManager;
        private bool _ifShowQCLogoOnReport;

        /// <summary>
        /// If the ReportType key is missing, ReportType stays null. IsSubmited is then false and
        /// the delete command is hidden.
        /// </summary>
        public AbstractReportItemViewModel(ReportInfo reportInfo, Action beginAction, Action endAction)
            :base(beginAction,endAction)
        {
            _newReportManager = AppManager.Instance.GetManager<INewReportManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            UiManager = AppManager.Instance.GetManager<IUIManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            ReportInfo = reportInfo;
            Id = reportInfo.Id;
            Name = GetCreateUserName(reportInfo.ElementValues);
            _cloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            if (reportInfo.ElementValues.ContainsKey(ElementTag.ReportType))
            {
                ReportType = reportInfo.ElementValues[ElementTag.ReportType].GetValue().ToString();
            }
            if (reportInfo.ElementValues.ContainsKey(ElementTag.UpdateTime))
            {
                // The stored value must be a boxed DateTime; anything else throws
                // InvalidCastException out of the constructor.
                UpdateTime = (DateTime)reportInfo.ElementValues[ElementTag.UpdateTime].GetValue();
            }
            IsSubmited = ReportType == ClientReportType.RemoteReport.ToString();
            ReportName = TranslateHelper.Translate(ReportType);
            OpenCommand = new ButtonCommand(OnExecuteOpen, "Open");
            EnumOrgansMirror = reportInfo.EnumOrgansMirror;
            VCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _shareManager = AppManager.Instance.GetManager<IShareManager>();
            // Only local reports can be deleted.
            DeleteCommand.IsVisible = ReportType == ClientReportType.LocalReport.ToString();
            // Only for vCloud 
         
            if (_platformManager.LoginSource == LoginSource.Remedical)
            {
                if (ReportType != ClientReportType.LocalReport.ToString() && IsCloudVersion)
                {
                    ReportQrCodeCommand = new ButtonCommand(OnExecuteCopy, "GetReportQrCode");
                    SendMessageCommand = new ButtonCommand(OnSendMessage, "SendMessageInfo");
                    EditAIReportCommand = new ButtonCommand(OnExecuteOpenAIReportCommand, "OpenAICommand");
                    // Accounts with the ReportAuditor feature never get the AI edit command.
                    if (_accountManager.CurrentAccountDetail.Features.FirstOrDefault(x => x.Name == "ReportAuditor") != null)
                    {//QC帐号不显示
                        EditAIReportCommand.IsVisible = false;
                    }
                    // SMS sending is visible only if the share manager allows it.
                    SendMessageCommand.IsVisible = _shareManager.IsCanUseSms;
                }

            }
            // Runs without being awaited, so EditAIReportCommand visibility can change after the
            // constructor returns.
            GetIsFinish();
        }

        protected abstract void OnExecuteOpen(object o);

        /// <summary>
        /// Asks whether the selected exam record is finished, and sends a null id when no record is
        /// selected. The result matters only when the AI command exists. QC-jurisdiction and
        /// ReportAuditor accounts are hidden first; errors are logged.
        /// </summary>
        private async void GetIsFinish()
        {
            try
            {
                var examRecord = AppManager.Instance.GetManager<IExamRecordManager>()?.SelectedExamRecord;
                var isRecordFinished  = await _cloudClientManager.Remedical.CheckRecordFinishedOrNotAsync(examRecord?.Id);

                if(EditAIReportCommand != null)
                {
                    if(_cloudClientManager.Remedical.IfCurrenntAccountHasQualityControlJurisdiction())
                    {//QC帐号不显示
                        EditAIReportCommand.IsVisible = false;
                        return;
                    }
                    if (_accountManager.CurrentAccountDetail.Features.FirstOrDefault(x => x.Name == "ReportAuditor") != null)
                    {//QC帐号不显示
                        EditAIReportCommand.IsVisible = false;
                        return;
                    }
                    // Visible only if the check returned false, the organ value is positive and
                    // the lower-cased name equals "vaid". For example, name "VAID" on an
                    // unfinished record with organ value 1 is shown, but a finished record hides
                    // it.
                    EditAIReportCommand.IsVisible = isRecordFinished == false && EnumOrgansMirror > 0 && Name?.ToLower() == "vaid";
                }
              
            }catch(Exception ex)
            {
                Logger.WriteLineError(($"Error happened {ex}"));
            }

        }

        /// <summary>
        /// Passes true as the argument, whereas OpenCommand passes its command parameter.
        /// </summary>
        private void OnExecuteOpenAIReportCommand(object obj)
        {
            OnExecuteOpen(true);
        }

        protected IUIManager UiManager { get; }

        protected IvCloudClientManager VCloudClientManager { get; }

        public ReportInfo ReportInfo { get; private set; }

        public EnumOrgansMirror EnumOrgansMirror { get; private set; }



        /// <summary>
        /// Queries the configuration manager on every read.
        /// </summary>
        public bool IsCloudVersion { get { return AppManager.Instance.GetManager<IClientConfigurationManager>().IsCloudVersion; } }


        public string ReportType { get; private set; }

        public string Name { get; private set; }
       
        public string DownloadCode { get; private set; }

        public string Id { get; private set; }

        public DateTime UpdateTime { get; private set; }

        /// <summary>
        /// Notifies on every set, even when the value is unchanged.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged(() => IsSelected);
            }
        }

        public string ReportName { get; private set; }

        /// <summary>
        /// Notifies only on an actual change.
        /// </summary>
        public bool IsSubmited
        {
            get { return _isSubmited; }
            set
            {
                if (_isSubmited == value)
                {
                    return;
                }

                _isSubmited = value;
                OnPropertyChanged(() => IsSubmited);
            }
        }
        /// <summary>
        /// Notifies even when the value is unchanged.
        /// </summary>
        public bool IfShowQCLogoOnReport
        {
            get { return _ifShowQCLogoOnReport; }
            set
            {
                if (_ifShowQCLogoOnReport != value)
                {
                    _ifShowQCLogoOnReport = value;

                }
                OnPropertyChanged(() => IfShowQCLogoOnReport);
            }
        }
        public ICommand OpenCommand { get; }

        #region 分享

        /// <summary>
        /// Priority order is the trimmed last name, then nickname, then user name, then the report
        /// physician, then a translated "NoValue". A whitespace-only last name is skipped, so the
        /// nickname wins in that case.
        /// </summary>
        private string GetCreateUserName(Dictionary<ElementTag, IElementValue> elementValues)
        {
            string userName = string.Empty;
            string nickName = string.Empty;
            string lastName = string.Empty;
            if (elementValues.ContainsKey(ElementTag.CreateUserName))
            {
                userName = elementValues[ElementTag.CreateUserName].GetValue().ToString();
            }
            if (elementValues.ContainsKey(ElementTag.CreateUserNickName))
            {
                nickName = elementValues[ElementTag.CreateUserNickName].GetValue().ToString();
            }
            if (elementValues.ContainsKey(ElementTag.CreateUserLastName))
            {
                lastName = elementValues[ElementTag.CreateUserLastName].GetValue().ToString();
            }
            if (!string.IsNullOrWhiteSpace(lastName))
            {
                return lastName.Trim();
            }
            if (!string.IsNullOrWhiteSpace(nickName))
            {
                return nickName;
            }
            if (!string.IsNullOrWhiteSpace(userName))
            {
                return userName;
            }
            if (elementValues.ContainsKey(ElementTag.ReportPhysician))
            {
                return elementValues[ElementTag.ReportPhysician].GetValue().ToString();
            }
            return TranslateHelper.Translate("NoValue");
        }

        /// <summary>
        /// Opens the share popup for this report as an ExamReport share. The popup task is not
        /// awaited.
        /// </summary>
        private async void OnExecuteCopy(object o)
        {
            var shareRemedicalPageViewModel = new ShareRemedicalPageViewModel(Protocol.Infrastructures.ShareType.ExamReport, ReportInfo.Id);
            shareRemedicalPageViewModel.ShowSharePopupAsync();
        }

        public ButtonCommand SendMessageCommand { get; }

        public ButtonCommand EditAIReportCommand { get; }

        public ICommand ReportQrCodeCommand { get; }

        /// <summary>
        /// Opens the SMS page for this report id, and any failure while showing it is logged.
        /// </summary>
        private async void OnSendMessage(object obj)
        {
            try
            {
                SendMessagePageViewModel vm = new SendMessagePageViewModel(Protocol.Infrastructures.ShareType.ExamReport, ReportInfo.Id);
                await UiManager.ShowPageAsync<ISendMessagePageViewModel>(vm, false);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Open SendMessagePage Exception :{ex}");
            }
        }

		#endregion
	}
}
