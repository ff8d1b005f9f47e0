/*
 * Drives the modal dialog that exports PDF reports for exam records. ExportReportPdf reads either
 * the searched ids or the selected ids, packs them on a background task, and shows a failure
 * prompt at once when packing returns null or empty. A non-empty packing result leaves the dialog
 * busy until the report client raises SetIsBusy, which OnSetIsBusy handles on the main dispatcher.
 * Closing while busy sets the shared IsCancelExport flag on the exam record manager. OnClose
 * removes the SetIsBusy subscription that the constructor adds.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    /// <summary>
    /// 导出PDF报告信息视图模型
    /// </summary>
    public class ExportReportPdfViewModel : ModalPageViewModel, IExportReportPdfViewModel
    {
        /// <summary>
        /// 检查数据管理
        /// </summary>
        private readonly IExamDataManager _examDataManager;

        /// <summary>
        /// 平台管理类
        /// </summary>
        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// 用户界面管理服务
        /// </summary>
        private readonly IUIManager _uiManager;
        /// <summary>
        /// 本地数据管理
        /// </summary>
        private readonly ILocalDataManager _localDataManager;

        /// <summary>
        /// vCloud客户端管理
        /// </summary>
        private IvCloudClientManager _vCloudClientManager;

        /// <summary>
        /// 检查记录管理
        /// </summary>
        private readonly IExamRecordManager _examRecordManager;

        /// <summary>
        /// 是否完成信息导出
        /// </summary>
        bool _isFinishExport;
        /// <summary>
        /// Turns true once an export attempt ends, whether it succeeded or failed, so the view can
        /// switch from the confirm state to the result state.
        /// </summary>
        public bool IsFinishExport
        {
            get { return _isFinishExport; }
            set
            {
                if (_isFinishExport != value)
                {
                    _isFinishExport = value;
                    OnPropertyChanged(() => IsFinishExport);
                }
            }
        }
        /// <summary>
        /// 导出信息提示
        /// </summary>
        string _exportPromptInfo;
        /// <summary>
        /// Starts as the translated confirmation text and is replaced by a success or failure
        /// message when the export finishes.
        /// </summary>
        public string ExportPromptInfo
        {

            get { return _exportPromptInfo; }
            set
            {
                if (value != _exportPromptInfo)
                {
                    _exportPromptInfo = value;
                    OnPropertyChanged(() => ExportPromptInfo);
                }
            }
        }

        public ExportReportPdfViewModel()
        {

            // Writes the backing field directly, so the initial text raises no property change,
            // because nothing is bound yet during construction.
            _exportPromptInfo = TranslateHelper.Translate("ConfirmExportReport");
            _examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            // This subscription is removed in OnClose, so the handler stops firing after the
            // dialog closes.
            _vCloudClientManager.Report.SetIsBusy += OnSetIsBusy;

        }
        /// <summary>
        /// The report client may raise this from a non-UI thread, so the updates are marshalled to
        /// the main dispatcher. Whatever the bool carries, the dialog is marked finished with the
        /// success text.
        /// </summary>
        private void OnSetIsBusy(object sender, bool e)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                IsBusy = e;
                IsFinishExport = true;
                ExportPromptInfo = TranslateHelper.Translate("ExportSuccess");
            });
        }
        /// <summary>
        /// 导出报告
        /// </summary>
        public void ExportReportPdf()
        {

            // Set before the task starts so the view shows busy at once. If the chosen id list is
            // null or empty, the task ends without changing IsBusy or the prompt.
            IsBusy = true;
            Task.Run(() =>
             {
                 // IfCheckedAll picks the search-wide id set instead of the per-row selection.
                 if (_examDataManager.IfCheckedAll)
                 {
                     if (_localDataManager.SearchedAllIds != null && _localDataManager.SearchedAllIds.Count > 0)
                     {
                         // The result is read three ways: null gives the network message, an empty
                         // string gives the unreported message, and any other text means packing
                         // began and the final outcome arrives through SetIsBusy.
                         string result = _examDataManager.PackingReport(_localDataManager.SearchedAllIds);

                         if (string.IsNullOrEmpty(result))
                         {
                             _platformManager.MainDispatcher.Invoke(() =>
                             {
                                 IsBusy = false;
                                 IsFinishExport = true;

                                 // Only null and empty can reach here, because of the
                                 // IsNullOrEmpty check above.
                                 if (result == null)
                                 {
                                     ExportPromptInfo = TranslateHelper.Translate("CurrentNetworkUnstable");
                                 }
                                 else
                                 {
                                     ExportPromptInfo = TranslateHelper.Translate("CaseIsUnreported");
                                 }
                             });

                         }
                         else
                         {
                             //进来是需要变成false，但是每次使用完后他都会变成true
                             _examRecordManager.IsCancelExport = false;
                         }


                     }
                 }
                 else
                 {
                     if (_examDataManager.SelectedIds != null && _examDataManager.SelectedIds.Count > 0)
                     {
                         // Same three-way handling of the packing result as the select-all branch,
                         // applied to the explicitly selected ids.
                         string result = _examDataManager.PackingReport(_examDataManager.SelectedIds);

                         if (string.IsNullOrEmpty(result))
                         {
                             _platformManager.MainDispatcher.Invoke(() =>
                             {
                                 IsBusy = false;
                                 IsFinishExport = true;

                                 if (result == null)
                                 {
                                     ExportPromptInfo = TranslateHelper.Translate("CurrentNetworkUnstable");
                                 }
                                 else
                                 {
                                     ExportPromptInfo = TranslateHelper.Translate("CaseIsUnreported");
                                 }
                             });
                         }
                         else
                         {
                             //进来是需要变成false，但是每次使用完后他都会变成true
                             _examRecordManager.IsCancelExport = false;
                         }


                     }

                 }
             });
        }
        /// <summary>
        /// 关闭导出框
        /// </summary>
        protected override void OnExecuteClose(object o)
        {
            //按钮用于关闭时
            if (IsBusy)
            {
                // Asks the user to confirm only while an export is running. Answering No returns
                // early and keeps the dialog open.
                bool result = _uiManager.ShowMessageBox("Prompt", "CancelExportingConsultationRecords", Alsaren.IUS.Common.Client.Enums.MessageBoxButtonEnum.YesNo, _uiManager.CurrentPage) == Alsaren.IUS.Common.Client.Enums.MessageBoxResult.Yes;
                if (!result)
                {
                    return;
                }
                // Set before the base close so the export side can see the cancel request.
                _examRecordManager.IsCancelExport = true;
            }

            base.OnExecuteClose(o);
        }
        protected override void OnClosedRequest()
        {
            // OnClose runs first, so the busy state is cleared and the event is unhooked before
            // the base close handling.
            OnClose();
            base.OnClosedRequest();
        }

        public void OnClose()
        {
            // Only a running export is flagged as cancelled. When nothing is running, the flag is
            // left as it is.
            if (IsBusy)
            {
                IsBusy = false;
                _examRecordManager.IsCancelExport = true;
            }
            _vCloudClientManager.Report.SetIsBusy -= OnSetIsBusy;
        }

        protected override void DoDispose()
        {
            base.DoDispose();
        }

    }
}
