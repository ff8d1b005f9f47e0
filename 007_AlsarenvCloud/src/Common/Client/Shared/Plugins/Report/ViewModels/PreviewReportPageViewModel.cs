/*
 * Builds a print preview from an existing report editor view model. The constructor stores the
 * editor, creates the path list and print command, then starts an asynchronous initialization.
 * That initialization optionally initializes the editor, prepares the report, copies its template
 * info and report view model, and processes remote images on a worker thread, with IsBusy raised
 * and cleared through the main dispatcher. Printing is not done here: the print command only
 * raises PrintRequest for a subscriber, and RemoteImagesCompleted reports when remote image
 * processing has finished.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.ReportTemplate.Sections;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Interfaces;
using Log = Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels
{
    public class PreviewReportPageViewModel : ReportPageViewModelBase, IPreviewReportPageViewModel
    {
        private readonly ReportEditorPageViewModel _reportEditorPageViewModel;
        private string _previewReportFilePath;

        /// <summary>
        /// 远程图片处理完成时发生的事件
        /// </summary>
        public event EventHandler RemoteImagesCompleted;

        /// <summary>
        /// 预览的报告的路径
        /// </summary>
        public string PreviewReportFilePath
        {
            get
            {
                return _previewReportFilePath;
            }
            set
            {
                // Every non-empty value assigned is appended to PreviewReportFilePaths, so the
                // list grows with each assignment and keeps duplicates; null or empty replaces the
                // current path but leaves the list unchanged.
                _previewReportFilePath = value;
                if (!string.IsNullOrEmpty(_previewReportFilePath))
                {
                    PreviewReportFilePaths.Add(_previewReportFilePath);
                }
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="reportEditorPageViewModel">报告编辑器的视图模型</param>
        /// <param name="needInitializeEditor">是否需要初始化编辑器，当直接从一个编辑器转到预览时，编辑器不为空，当从报告出发时，则需要初始化编辑器</param>
        public PreviewReportPageViewModel(ReportEditorPageViewModel reportEditorPageViewModel, bool needInitializeEditor)
        {
            _reportEditorPageViewModel = reportEditorPageViewModel;
            // Created before anything can assign PreviewReportFilePath, so the setter always has a
            // list to append to.
            PreviewReportFilePaths = new List<string>();
            PrintCommand = new ButtonCommand(OnPrint, "Print");
            // Initialize is async void, so the constructor returns before initialization completes
            // and no exception reaches the caller; progress is visible only through IsBusy and
            // RemoteImagesCompleted.
            Initialize(needInitializeEditor);
        }

        /// <summary>
        /// 打印命令
        /// </summary>
        public ICommand PrintCommand { get; }

        /// <summary>
        /// 请求打印
        /// </summary>
        public event EventHandler PrintRequest;

        /// <summary>
        /// 预览的报告的路径集合
        /// </summary>
        public List<string> PreviewReportFilePaths { get; }

        private async void Initialize(bool needInitializeEditor)
        {
            var manager = AppManager.Instance.GetManager<IPlatformManager>();
            try
            {
                //显示正在处理提示
                manager.MainDispatcher.Invoke(() => IsBusy = true);
                ReportViewModel.Title = _reportEditorPageViewModel.Title;
                //如果编辑器需要初始化, 则需要初始化编辑器, 采用异步的方式初始化报告
                if (needInitializeEditor)
                {
                    await _reportEditorPageViewModel.InitializeAsync();
                }

                // Runs after the optional editor initialization and before the editor's template
                // info and view model are copied below.
                _reportEditorPageViewModel.PrepareReport(false);

                //更新视图
                ReportTemplateInfo = _reportEditorPageViewModel.ReportTemplateInfo;
                ReportViewModel = _reportEditorPageViewModel.ReportViewModel;
                OnPropertyChanged(() => ReportTemplateInfo);
                // Remote image processing runs on a thread-pool thread, so RemoteImagesCompleted
                // is raised from that thread and handlers touching the UI must marshal back
                // themselves.
                await Task.Run(() =>
                {
                    UpdateRomteImages();
                });


            }
            catch (Exception e)
            {
                Log.Logger.WriteLineError($"Initialize preview report page error {e}");
            }
            finally
            {
                // In finally so the busy indicator is cleared even when initialization throws and
                // the error is only logged.
                manager.MainDispatcher.Invoke(() => IsBusy = false);
            }
        }

        /// <summary>
        /// 打印预览的时候要执行的操作
        /// </summary>
        /// <param name="obj"></param>
        private void OnPrint(object obj)
        {

            PrintRequest?.Invoke(this, EventArgs.Empty);

        }

        private void UpdateRomteImages()
        {
            // Without template info the method returns early and RemoteImagesCompleted is never
            // raised.
            if (ReportTemplateInfo == null)
            {
                return;
            }
            ReportViewModel.ProcessSelectedRemoteImages();

            RemoteImagesCompleted?.Invoke(this, EventArgs.Empty);
        }
    }
}
