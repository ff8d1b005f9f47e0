/*
 * Represents one report in a list and decides how it opens. OnExecuteOpen chooses between a
 * preview and the editor from these inputs: the connection state, the account's QualityControl
 * feature, the report's qualified state, its creator and IsFinished. With QualityControl enabled,
 * it previews this report and then, one by one, the other reports in the shared list whose
 * QualifiedState is still UnSet. The constructor subscribes to the report manager's QC-logo event,
 * and ExecuteDelete goes through the same manager.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public class ReportItemViewModel : AbstractReportItemViewModel
    {
        private readonly INewReportManager _reportManager;

        /// <summary>
        /// The list view models set this when they create items. When it is true and the open is
        /// not remote, a report without a quality-control result opens as a preview instead of in
        /// the editor.
        /// </summary>
        public bool IsFinished { get; set; } = false; 

        public ReportItemViewModel(ReportInfo reportInfo, Action beginAction, Action endAction)
            : base(reportInfo, beginAction, endAction)
        {
            _reportManager = AppManager.Instance.GetManager<INewReportManager>();
            // The handler is detached in DoDispose.
            _reportManager.OnShowQCLogoHandler += _reportManager_OnShowQCLogoHandler;
        }

        /// <summary>
        /// The manager raises this event for any report. The Id check stops each item from taking
        /// another report's state, and isCommit becomes this item's QC-logo flag.
        /// </summary>
        private void _reportManager_OnShowQCLogoHandler(string reportId, bool isCommit)
        {
            if (Id == reportId)
            {
                this.IfShowQCLogoOnReport = isCommit;
            }
        }

        /// <summary>
        /// This is async void, so nothing can reach the caller: the outer catch logs anything
        /// thrown, including a missing element key in ReportInfo. The argument o is parsed as a
        /// bool to mark a remote open.
        /// </summary>
        protected async override void OnExecuteOpen(object o)
        {
            try
            {
                if (VCloudClientManager.IsConnected)
                {
                    bool isRemote = false;
                    // A null argument or any text that is not a bool string leaves isRemote false.
                    bool.TryParse(o?.ToString(), out isRemote);
                    ILocalDataManager _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                    var examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();

                    // 更新检查记录
                    string recordId = ReportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
                    // The currently selected exam record takes precedence; the record id stored in
                    // the report is used only when nothing is selected.
                    ExamRecord recordItem = examRecordManager.SelectedExamRecord ?? examRecordManager.GetExamRecordById(recordId);

                    string createUserId = ReportInfo.ElementValues[ElementTag.CreateUserId].GetValue().ToString();
                    var account = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail;
                    var roleType = account.ConsultationRoleType;

                    var _uiManager = AppManager.Instance.GetManager<IUIManager>();
                    var _cloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();

                    // 判断是否有质控
                    if (account.Features.FirstOrDefault(x => x.Name == "QualityControl") != null && !examRecordManager.IfFromChat)
                    {
                        try
                        {
                            if (ReportInfo.Template == null)
                            {
                                _uiManager.ShowHintMessage("PleaseSelectReportTemplate");
                                return;
                            }

                            // ReportsTabItemViewModel assigns its own Reports collection to this
                            // shared list. Copying it lets the current report be removed below
                            // without changing the tab's collection.
                            var reports = new ObservableCollection<ReportItemViewModel>();
                            foreach (var report1 in _cloudClientManager.Report.Reports)
                            {
                                reports.Add(report1);
                            }

                            // index ends as the one-based position of this report. If it is third
                            // in the list, index becomes 3 and RemoveAt(index-1) later removes
                            // element 2.
                            var index = 0;
                            foreach (var item in reports)
                            {
                                if (item.ReportInfo.Id == this.ReportInfo.Id)
                                {
                                    index = index + 1;
                                    break;
                                }
                                index = index + 1;
                            }

                            var preViewReport = new NewPreviewReportPageViewModel(ReportInfo, recordItem);
                            await _uiManager.ShowPageAsync<INewPreviewReportPageViewModel>(preViewReport, false,
                                false, null, true);

                            // Outside remote diagnosis, the remaining reports are previewed one
                            // after another, and each ShowPageAsync is awaited before the next
                            // page is shown.
                            if (!AppManager.Instance.GetManager<IExamRecordManager>().IfFromRemoteDiagnosis)
                            {
                                // 移除当前报告
                                reports.RemoveAt(index-1);
                                for (int i = 0; i < reports.Count; i++)
                                {
                                    var createUser = GetCreateUserName(reports[i].ReportInfo.ElementValues);

                                    // A report is shown only if its creator name does not resolve
                                    // to VAid and its QualifiedState is still UnSet. For example,
                                    // a colleague's report already marked Qualified is skipped.
                                    if (createUser != "VAid" && reports[i].ReportInfo.QualifiedState == (int)Protocol.Infrastructures.QualifiedState.UnSet)
                                    {
                                        var preViewReport1 = new NewPreviewReportPageViewModel(reports[i].ReportInfo,recordItem);
                                        await _uiManager.ShowPageAsync<INewPreviewReportPageViewModel>(preViewReport1,
                                                                                                       false,
                                                                                                       false, null, true);
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.WriteLineError($@"Preview Report Error:{e}");
                        }
                    }
                    else if (ReportInfo.QualifiedState == (int)Protocol.Infrastructures.QualifiedState.Qualified || ReportInfo.QualifiedState == (int)Protocol.Infrastructures.QualifiedState.UnQualified)
                    {
                        // Reports that already have a Qualified or UnQualified result are only
                        // previewed here, never opened for editing.
                        try //预览报告
                        {
                            if (ReportInfo.Template == null)
                            {
                                _uiManager.ShowHintMessage("PleaseSelectReportTemplate");
                                return;
                            }

                            var preViewReport = new NewPreviewReportPageViewModel(ReportInfo, recordItem);
                            await _uiManager.ShowPageAsync<INewPreviewReportPageViewModel>(preViewReport, false,
                                false, null, true);
                        }
                        catch (Exception e)
                        {
                            Logger.WriteLineError($@"Preview Report Error:{e}");
                        }

                    }
                    else
                    {
                        // A non-remote open shows a preview when another account created the
                        // report or the item is finished. Otherwise, including every remote open,
                        // the editor is shown.
                        if (!isRemote
                            && (createUserId != _localDataManager.AccountId || IsFinished))
                        {
                            // Unlike the previews above, this one is built with a null exam
                            // record.
                            var preViewReport = new NewPreviewReportPageViewModel(ReportInfo, null);
                            await UiManager.ShowPageAsync<INewPreviewReportPageViewModel>(preViewReport, false, false, null,
                                true);
                        }
                        else
                        {
                            var reportEditorPageViewModel =
                                new NewReportEditorPageViewModel(recordItem, ReportInfo.Clone(), isRemote){IsSaveReportCache = false};
                        await UiManager.ShowPageAsync<INewReportEditorPageViewModel>(reportEditorPageViewModel, true, false, null,
                            false);
                        }
                    }
                }
                else
                {
                    // When the cloud client is not connected, nothing opens and only the NetWarn
                    // hint is shown.
                    AppManager.Instance.GetManager<IUIManager>().ShowHintMessage("NetWarn");
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Open Report Exception :{ex}");
            }
        }

        /// <summary>
        /// A null ReportInfo makes this a no-op; otherwise deletion goes to the report manager's
        /// local delete.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (ReportInfo != null)
            {
                _reportManager.DeleteLocalReport(this.ReportInfo);
            }
        }

        /// <summary>
        /// Resolves a display name for a report's creator in this order: trimmed last name, nick
        /// name, account name, ReportPhysician, then the translated NoValue text. Missing keys
        /// count as empty and whitespace-only values are passed over. For example, a last name of
        /// two spaces with a nick name of Echo returns Echo. Only the last name is trimmed, and
        /// ReportPhysician is returned even when empty.
        /// </summary>
        private string GetCreateUserName(Dictionary<ElementTag, IElementValue> elementValues)
        {
            string lastName = string.Empty;
            string nickName = string.Empty;
            string account = string.Empty;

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

        /// <summary>
        /// Removing the handler before base disposal means the report manager's event no longer
        /// holds a reference to this item and cannot call the handler afterwards.
        /// </summary>
        protected override void DoDispose()
        {
            _reportManager.OnShowQCLogoHandler -= _reportManager_OnShowQCLogoHandler;
            base.DoDispose();
        }
    }
}
