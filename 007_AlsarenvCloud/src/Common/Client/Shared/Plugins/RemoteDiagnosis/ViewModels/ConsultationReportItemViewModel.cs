/*
 * Represents one consultation report in a list and decides what opening or deleting it does.
 * Opening needs a server connection. The item finds the consultation record the report belongs to.
 * It then shows the preview page when another account created the report, or the editor page when
 * the current account did. Deleting passes the stored report info to the consultation report
 * manager's local delete.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Main.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Management.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels.Editors;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels;
using Alsaren.IUS.Common.Client.Interfaces;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels
{
    public class ConsultationReportItemViewModel : AbstractReportItemViewModel
    {
        /// <summary>
        /// Holds the same object that is passed to the base constructor, kept with its
        /// consultation-specific type for the editor page and the local delete.
        /// </summary>
        private readonly Alsaren.vCloud.Report.Shared.Models.ConsultationReportInfo _consultationReportInfo;
        private readonly IConsultationReportManager _reportManager;

        public ConsultationReportItemViewModel(Alsaren.vCloud.Report.Shared.Models.ConsultationReportInfo reportInfo,
                                          Action beginAction, Action endAction) : base(reportInfo, beginAction, endAction)
        {
            _reportManager = AppManager.Instance.GetManager<IConsultationReportManager>();
            _consultationReportInfo = reportInfo;
        }

        /// <summary>
        /// This method is async void and nothing awaits it, so the catch below keeps failures in
        /// the lookups or the page display from escaping. Those failures are only logged.
        /// </summary>
        protected override async void OnExecuteOpen(object o)
        {
            try
            {
                if (VCloudClientManager.IsConnected)
                {
                    var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                    var remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
                    // The record id comes from the report's own element values, read by tag.
                    var recordId = ReportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
                    // The manager's currently selected record takes precedence. The lookup by the
                    // report's record id runs only when nothing is selected.
                    var consultationRecord = remoteDiagnosisManager.SelectedConsultationRecord ?? remoteDiagnosisManager.GetConsultationRecord(recordId);
                    var createUserId = ReportInfo.ElementValues[ElementTag.CreateUserId].GetValue().ToString();
                    // Ownership is decided by comparing the report's creator id with the local
                    // account id as strings.
                    if (createUserId != localDataManager.AccountId)
                    {
                        var previewReportPageViewModel = new ConsultationPreviewReportPageViewModel(ReportInfo, true);
                        await UiManager.ShowPageAsync<IConsultationPreviewReportPageViewModel>(previewReportPageViewModel);
                    }
                    else
                    {
                        var accountManager = AppManager.Instance.GetManager<IAccountManager>();
                        var accountDetail = accountManager.CurrentAccountDetail;
                        // The last argument is true only when the current account's consultation
                        // role is ReportEditor. IsSaveReportCache is switched off for reports
                        // opened from this list.
                        var reportEditorPageViewModel = new ConsultationReportEditorPageViewModel(consultationRecord, _consultationReportInfo, accountDetail.ConsultationRoleType == Alsaren.vCloud.Protocol.Infrastructures.ConsultationRoleType.ReportEditor)
                        {
                            IsSaveReportCache = false
                        };
                        await UiManager.ShowPageAsync<IConsultationReportEditorPageViewModel>(reportEditorPageViewModel, true);
                    }
                }
                else
                {
                    // Without a connection no page is opened, and the user gets the NetWarn hint
                    // instead.
                    var uiManager = AppManager.Instance.GetManager<IUIManager>();
                    uiManager.ShowHintMessage("NetWarn");
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Open Report Exception :{e}");
            }
        }

        protected override void ExecuteDelete()
        {
            // The null check is on the base ReportInfo, while the delete uses the field set from
            // the same constructor argument.
            if (ReportInfo != null)
            {
                _reportManager.DeleteLocalReport(_consultationReportInfo);
            }
        }
    }
}
