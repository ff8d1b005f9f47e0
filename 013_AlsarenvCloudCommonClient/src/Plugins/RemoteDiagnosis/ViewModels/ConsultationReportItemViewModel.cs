/*
 * Represents one consultation report in a list and decides what opening it shows, based on the
 * connection and the current account's role. Opening requires a connected vCloud client. The
 * branches are checked in order, and the first match wins. Quality-control accounts preview this
 * report and then every other unchecked report in the shared report list. Chairmen and monitors
 * get a preview. Accounts that did not write the report as the record's expert, or terminal users
 * who are not that expert, also get a preview. Qualified or unqualified reports get a preview too;
 * otherwise the editor opens. Deleting removes the local copy through the consultation report
 * manager.
 */
using System;
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Report.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class ConsultationReportItemViewModel : AbstractReportItemViewModel
    {
        private readonly ConsultationReportInfo _consultationReportInfo;
        private readonly IConsultationReportManager _reportManager;

        public ConsultationReportItemViewModel(ConsultationReportInfo reportInfo, Action beginAction, Action endAction)
            : base(reportInfo, beginAction, endAction)
        {
            _reportManager = Managers.AppManager.Instance.GetManager<IConsultationReportManager>();
            _consultationReportInfo = reportInfo;
        }

        /// <summary>
        /// async void: the awaits below run the pages one after another, and any exception ends up
        /// in the outer catch and is logged.
        /// </summary>
        protected override async void OnExecuteOpen(object o)
        {
            try
            {
                if (VCloudClientManager.IsConnected)
                {
                    var localDataManager = Managers.AppManager.Instance.GetManager<ILocalDataManager>();
                    var remoteDiagnosisManager = Managers.AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
                    var recordId = ReportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
                    // The manager's selected record is preferred; the record id stored in the
                    // report is used only when nothing is selected.
                    var consultRecord = remoteDiagnosisManager.SelectedConsultationRecord;
                    if (consultRecord == null)
                    {
                        consultRecord = remoteDiagnosisManager.GetConsultationRecord(recordId);
                    }
                    var creatUserId = ReportInfo.ElementValues[ElementTag.CreateUserId].GetValue().ToString();
                    // Null when no record was found. A terminal user then always counts as "other
                    // than expert", and a report whose creator id is not null takes the preview
                    // branch.
                    var expertInfoId = consultRecord?.ExpertInfo?.Id;
                    var accountManager = Managers.AppManager.Instance.GetManager<IAccountManager>();
                    var accountDetal = accountManager.CurrentAccountDetail;
                    var roleType = accountDetal.ConsultationRoleType;
                    // True for a terminal user who is not the expert of the record.
                    var isTerminalUserOtherThanExpert = accountDetal.Id != expertInfoId && roleType == ConsultationRoleType.TerminalUser;
                    var isChairmanReviewer = roleType == ConsultationRoleType.ConsultationChairman;
                    var vCloudClientManager = Managers.AppManager.Instance.GetManager<IvCloudClientManager>();
                    // Quality-control jurisdiction is checked before any role, so such an account
                    // never reaches the editor.
                    if (vCloudClientManager.Remedical.IfCurrenntAccountHasQualityControlJurisdiction())
                    {
                        try
                        {
                            // Without a template, only a hint is shown and nothing opens.
                            if (this.ReportInfo.Template == null)
                            {
                                UiManager.ShowHintMessage("PleaseSelectReportTemplate");
                                return;
                            }

                            // A copy of the list shared by ConsultationReportsTabItemViewModel, so
                            // removing this report below leaves the shared list unchanged.
                            var reports = new ObservableCollection<ConsultationReportItemViewModel>();
                            foreach (ConsultationReportItemViewModel item in vCloudClientManager.Report.ConsultationReports)
                            {
                                reports.Add(item);
                            }

                            // index ends as the 1-based position of this report: for example, a
                            // match at the third item leaves index 3, and RemoveAt(2) drops it
                            // after its preview.
                            var index = 0;
                            foreach (var item in reports)
                            {
                                index++;
                                if (item.ReportInfo.Id == this.ReportInfo.Id)
                                {
                                    break;
                                }
                            }

                            var previewReportPageViewModel =
                                new NewPreviewReportPageViewModel(
                                    this.ReportInfo,
                                    remoteDiagnosisManager.SelectedConsultationRecord);
                            // The second argument is false here and for every preview, but true
                            // for the editor.
                            await UiManager.ShowPageAsync<INewPreviewReportPageViewModel>(previewReportPageViewModel, false);
                            reports.RemoveAt(index - 1);
                            // Each remaining report whose QualifiedState is UnSet is previewed in
                            // turn, each one after the previous page's await returns.
                            for (var i = 0; i < reports.Count; i++)
                            {
                                if (reports[i].ReportInfo.QualifiedState == (int)QualifiedState.UnSet)
                                {
                                    var notQCReportPage = new NewPreviewReportPageViewModel(
                                        reports[i].ReportInfo,
                                        remoteDiagnosisManager.SelectedConsultationRecord);
                                    await UiManager.ShowPageAsync<INewPreviewReportPageViewModel>(
                                        notQCReportPage,
                                        false);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.WriteLineError($"Preview Report Error:{e}");
                        }
                    }
                    else if (isChairmanReviewer
                             || accountManager.CurrentAccountDetail.ConsultationRoleType
                             == ConsultationRoleType.ConsultationMonitor)
                    {
                        // Chairmen and monitors only preview, whatever the report's creator or QC
                        // state.
                        var previewReportPageViewModel = new NewPreviewReportPageViewModel(
                            this.ReportInfo,
                            remoteDiagnosisManager.SelectedConsultationRecord);
                        await UiManager.ShowPageAsync<INewPreviewReportPageViewModel>(previewReportPageViewModel, false);
                    }
                    else if (creatUserId != expertInfoId | isTerminalUserOtherThanExpert)
                    {
                        // Reached when the report's creator is not the record's expert, or a
                        // terminal user is not that expert. The | evaluates both bools, so it
                        // gives the same result as ||.
                        var previewReportPageViewModel = new NewPreviewReportPageViewModel(
                            this.ReportInfo,
                            remoteDiagnosisManager.SelectedConsultationRecord);
                        await UiManager.ShowPageAsync<INewPreviewReportPageViewModel>(previewReportPageViewModel, false);
                    }
                    else if (this.ReportInfo.QualifiedState == (int)QualifiedState.Qualified || this.ReportInfo.QualifiedState == (int)QualifiedState.UnQualified)
                    {
                        // A report that already has a QC verdict is read-only even for its author.
                        var previewReportPageViewModel = new NewPreviewReportPageViewModel(
                            this.ReportInfo,
                            remoteDiagnosisManager.SelectedConsultationRecord);
                        await UiManager.ShowPageAsync<INewPreviewReportPageViewModel>(previewReportPageViewModel, false);
                    }
                    else
                    {
                        // Only the expert who created a report with no QC verdict gets here. The
                        // editor receives the record found with the fallback above, unlike the
                        // previews, which take the manager's selection directly. The last argument
                        // is true only for pre-sender accounts.
                        var reportEditorPage =
                            new ConsultationReportEditorPageViewModel(
                                consultRecord,
                                this._consultationReportInfo,
                                roleType == ConsultationRoleType.ConsultationPreSender)
                            {
                                IsSaveReportCache = false
                            };
                        await UiManager.ShowPageAsync<IConsultationReportEditorPageViewModel>(reportEditorPage, true);
                    }
                }
                else
                {
                    // Offline, only the NetWarn hint is shown.
                    Managers.AppManager.Instance.GetManager<IUIManager>().ShowHintMessage("NetWarn");
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Open Report Exception :{ex}");
            }
        }

        protected override void ExecuteDelete()
        {
            if (ReportInfo != null)
            {
                // Deletes through the manager with the consultation-typed copy of the same info
                // that was passed to the base class.
                _reportManager.DeleteLocalReport(_consultationReportInfo);
            }
        }
    }
}
