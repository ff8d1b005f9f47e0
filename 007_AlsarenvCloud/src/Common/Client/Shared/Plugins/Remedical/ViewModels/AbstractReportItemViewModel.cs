/*
 * Base view model for one report entry in a list. The constructor reads the id, author name,
 * report type and update time from ReportInfo.ElementValues. It uses the report type to set the
 * submitted flag and the delete button's visibility. On PC logins to the cloud version, and only
 * for reports that are not local, it also creates the share QR-code and SMS commands. Opening a
 * report is left to subclasses through OnExecuteOpen.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows.Input;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Client.Extensions;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Extensions;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels
{
    public abstract class AbstractReportItemViewModel : DeletedViewModel
    {
        #region 变量
        private readonly INewReportManager _reportManager;
        private readonly IPlatformManager _platformManager;
        
        private IShareManager _shareManager;
        private bool _isSelected;
        private bool _isSubmited;
        #endregion

        #region protected 属性
        protected IUIManager UiManager { get; }

        protected IvCloudClientManager VCloudClientManager { get; }
        #endregion

        #region Public 属性
        /// <summary>
        /// 报告数据。
        /// </summary>
        public ReportInfo ReportInfo { get; private set; }

        /// <summary>
        /// Queried from the configuration manager on every read, not cached.
        /// </summary>
        public bool IsCloudVersion => AppManager.Instance.GetManager<IClientConfigurationManager>().IsCloudVersion;

        public string ReportType { get; private set; }

        public string Name { get; private set; }

        public string DownloadCode { get; private set; }

        public string Id { get; private set; }

        public DateTime UpdateTime { get; private set; }

        /// <summary>
        /// Unlike IsSubmited, this raises PropertyChanged even when the value does not change.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                this.OnPropertyChanged(() => this.IsSelected);
            }
        }

        public string ReportName { get; private set; }

        public bool IsSubmited
        {
            get => _isSubmited;
            set
            {
                if (_isSubmited == value)
                    return;
                _isSubmited = value;
                this.OnPropertyChanged(() => this.IsSubmited);
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// 打开命令。
        /// </summary>
        public ICommand OpenCommand { get; }

        /// <summary>
        /// Null unless the login is from a PC, the report is not local and the build is the cloud
        /// version, so bindings must tolerate null; the same holds for SendMessageCommand.
        /// </summary>
        public ICommand ReportQrCodeCommand { get; }

        public ButtonCommand SendMessageCommand { get; }
        #endregion

        #region 构造函数
        /// <summary>
        /// reportInfo and its ElementValues must not be null. When the ReportType tag is missing,
        /// ReportType stays null, so IsSubmited is false and delete is hidden. When UpdateTime is
        /// missing it keeps default(DateTime), and a value that is not a DateTime makes the cast
        /// throw.
        /// </summary>
        public AbstractReportItemViewModel(ReportInfo reportInfo, Action beginAction, Action endAction) : base(beginAction, endAction)
        {
            this.UiManager = AppManager.Instance.GetManager<IUIManager>();
            this._platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            this.ReportInfo = reportInfo;
            this.Id = reportInfo.Id;
            this.Name = this.GetCreateUserName(reportInfo.ElementValues);
            if (reportInfo.ElementValues.ContainsKey(ElementTag.ReportType))
            {
                this.ReportType = reportInfo.ElementValues[ElementTag.ReportType].GetValue().ToString();
            }
            if (reportInfo.ElementValues.ContainsKey(ElementTag.UpdateTime))
            {
                this.UpdateTime = (DateTime) reportInfo.ElementValues[ElementTag.UpdateTime].GetValue();
            }
            // True only when the type text equals the RemoteReport enum name exactly.
            this.IsSubmited = this.ReportType == Managers.Interfaces.Data.Report.ReportType.RemoteReport.ToString();
            this.ReportName = TranslateHelper.Translate(this.ReportType);
            this.OpenCommand = new ButtonCommand(this.OnExecuteOpen, "Open");
            this.VCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            this._shareManager = AppManager.Instance.GetManager<IShareManager>();

            // DeleteCommand comes from DeletedViewModel, and only local reports show it.
            this.DeleteCommand.IsVisible = this.ReportType == Managers.Interfaces.Data.Report.ReportType.LocalReport.ToString();

            if (this._platformManager.LoginSource == LoginSource.PersonalComputer)
            {
                if (this.ReportType != Managers.Interfaces.Data.Report.ReportType.LocalReport.ToString())
                {
                    if (this.IsCloudVersion)
                    {
                        this.ReportQrCodeCommand = new ButtonCommand(this.OnExecuteCopy, "GetReportQrCode");
                        this.SendMessageCommand = new ButtonCommand(this.OnSendMessage, "SendMessageInfo");
                        // Visibility is taken from the share manager once, at construction time,
                        // and is not refreshed later.
                        this.SendMessageCommand.IsVisible = this._shareManager.IsCanUseSms;
                    }
                }
            }
        }

        protected abstract void OnExecuteOpen(object o);
        #endregion

        #region 私有方法
        /// <summary>
        /// Priority order is last name (trimmed), nick name, account, ReportPhysician, then the
        /// translated "NoValue". Blank values fall through to the next source. For example, a last
        /// name of "   " with nick name "N1" returns "N1". The physician value is returned as is,
        /// even if empty.
        /// </summary>
        private string GetCreateUserName(Dictionary<ElementTag, IElementValue> elementValues)
        {
            string account = string.Empty;
            string nickName = string.Empty;
            string lastName = string.Empty;

            if (elementValues.ContainsKey(ElementTag.CreateUserName))
            {
                account = elementValues[ElementTag.CreateUserName].GetValue().ToString();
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
            if (!string.IsNullOrWhiteSpace(account))
            {
                return account;
            }
            if (elementValues.ContainsKey(ElementTag.ReportPhysician))
            {
                return elementValues[ElementTag.ReportPhysician].GetValue().ToString();
            }
            
            return TranslateHelper.Translate("NoValue");
        }
        #endregion

        #region 命令处理

        /// <summary>
        /// 复制命令处理
        /// </summary>
        /// <param name="o"></param>
        private async void OnExecuteCopy(object o)
        {
            // Despite the method name, this opens the share popup for this report, using
            // ShareType.ExamReport keyed by the report Id.
            ShareRemedicalPageViewModel shareViewModel = new ShareRemedicalPageViewModel(ShareType.ExamReport, this.ReportInfo.Id);
            shareViewModel.ShowSharePopupAsync();

        }

        /// <summary>
        /// Opens the SMS page for this report; any failure while showing it is logged and not
        /// rethrown.
        /// </summary>
        private async void OnSendMessage(object obj)
        {
            try
            {
                SendMessagePageViewModel sendMessagePageViewModel = new SendMessagePageViewModel(ShareType.ExamReport, this.ReportInfo.Id);
                await UiManager.ShowPageAsync<ISendMessagePageViewModel>(sendMessagePageViewModel);
            }
            catch (Exception ee)
            {
                Logger.WriteLineError($"Open SendMessagePage Exception :{ee}");
            }

        }
#endregion

    }
}
