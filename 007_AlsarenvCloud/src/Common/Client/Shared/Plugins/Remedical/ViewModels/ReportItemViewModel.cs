/*
 * Wraps one report for list display and decides what opening it does. When the client is
 * connected, a report created by another account, or one flagged IsFinished, opens in a read-only
 * preview page. A report created by the current account and not finished opens in the editor on a
 * clone of its data. The exam record for the editor comes from the current selection, or is looked
 * up by the report's record id. When disconnected, opening only shows a network hint, and deleting
 * goes through the report manager's local delete.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Enums;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels
{
    public class ReportItemViewModel : AbstractReportItemViewModel
    {

        /// <summary>
        /// Resolved once at construction and used only by ExecuteDelete.
        /// </summary>
        private readonly INewReportManager _reportManager;

        public ReportItemViewModel(ReportInfo reportInfo, Action beginAction, Action endAction) : base(reportInfo, beginAction, endAction)
        {
            _reportManager = AppManager.Instance.GetManager<INewReportManager>();
        }

        /// <summary>
        /// Set by the list that creates the item; in the connected branch a true value forces
        /// preview even for the current account's own report.
        /// </summary>
        public bool IsFinished { get; set; }


        /// <summary>
        /// async void, so callers cannot observe failures; any exception from the element lookups,
        /// record lookup or page display is logged here and swallowed.
        /// </summary>
        protected override async void OnExecuteOpen(object o)
        {
            try
            {
                //连线状态下，本地列表可以打开服务器任何用户的报告，属于预览打开模式；离线状态下只能打开本地编辑中的报告
                if (VCloudClientManager.IsConnected)
                {
                    var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                    var examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
                    // Read as a string from the report's element values; it is used only when no
                    // exam record is currently selected.
                    var recordId = ReportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
                    //SelectedExamRecord可能为空（比如超时状态会离线状态）
                    var examRecord = examRecordManager.SelectedExamRecord ?? examRecordManager.GetExamRecordById(recordId);

                    //增加IsFinished条件是为了防止一种情况：当前检查记录是由当前用户开单的编辑中的报告，但是离线后没有考察其状态
                    var createUserId = ReportInfo.ElementValues[ElementTag.CreateUserId].GetValue().ToString();
                    if (createUserId != localDataManager.AccountId || IsFinished)
                    {
                        var viewModel = new NewPreviewReportPageViewModel(ReportInfo);
                        await UiManager.ShowPageAsync<INewPreviewReportPageViewModel>(viewModel);
                    }
                    else
                    {
                        // The editor is given ReportInfo.Clone() rather than this item's own
                        // instance, and report caching is switched off for this page.
                        var viewModel = new NewReportEditorPageViewModel(examRecord, ReportInfo.Clone())
                        {
                            IsSaveReportCache = false
                        };
                        await UiManager.ShowPageAsync<INewReportEditorPageViewModel>(viewModel, true);
                    }
                }
                else
                {
                    //通知对话框提示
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
            if (ReportInfo != null)
            {
                // A null ReportInfo makes delete a no-op.
                _reportManager.DeleteLocalReport(ReportInfo);
            }
        }
    }
}
