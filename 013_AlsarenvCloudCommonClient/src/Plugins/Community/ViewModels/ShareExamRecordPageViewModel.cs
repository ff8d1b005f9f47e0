/*
 * Drives the page opened from a shared exam record message, offering report writing, forwarding,
 * finishing and report review for one record. Initialize asks the server whether the record is
 * finished. It then shows either the write, forward and finish buttons or the review button alone,
 * and the record manager's finished event switches to the review set later. Each action looks up
 * the record through the record manager and opens the matching page. The event subscription is
 * removed in DoDispose.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Remedical;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Report.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    class ShareExamRecordPageViewModel : ModalPageViewModel, IShareExamRecordPageViewModel
    {
        private readonly string _examRecordId;
        private readonly IUIManager _uiManager;
        private readonly IExamRecordManager _recordManager;
        /// <summary>
        /// Kept whole so that forwarding passes on the same parameter the page was opened with.
        /// </summary>
        private readonly ShareExamRecordMessageParameter _shareExamRecordMessageParameter;

        public PatientPageViewModel PatientPageViewModel { get; }

        public ButtonCommand WriteReportCommand { get; }

        public ButtonCommand ShareExamRecordCommand { get; }

        public ButtonCommand ReviewReportCommand { get; }

        public ButtonCommand FinishCommand { get; }

        public ShareExamRecordPageViewModel(ShareExamRecordMessageParameter shareExamRecordMessageParameter)
        {
            _shareExamRecordMessageParameter = shareExamRecordMessageParameter;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _recordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            _examRecordId = shareExamRecordMessageParameter.ExamRecordId;
            // These two buttons get empty text and a Description, while Review and Finish get
            // text.
            WriteReportCommand = new ButtonCommand(OnWriteReportCommandExecute, "", null) {Description = "AddReport"};
            ShareExamRecordCommand = new ButtonCommand(OnShareExamRecordCommandExecute, "", null) {Description = "Forward"};
            ReviewReportCommand = new ButtonCommand(OnReviewReportExecute, "ReviewReport");
            FinishCommand = new ButtonCommand(OnExecuteFinish, "Finish");
            PatientPageViewModel = new PatientPageViewModel(_examRecordId);
            // Subscribed until this view model is disposed so the buttons flip to review mode
            // when the record is finished from anywhere, including this page's own Finish command.
            _recordManager.ExamRecordFinished += OnExamRecordFinished;
            Initialize();
        }

        /// <summary>
        /// Runs fire-and-forget from the constructor, so the buttons may change after construction.
        /// On failure it only logs and resets IsBusy, leaving the visibility as it was.
        /// </summary>
        private async void Initialize()
        {
            try{
                IsBusy = true;
                var isFinished = await AppManager.Instance.GetManager<Managers.Interfaces.IvCloudClientManager>().Remedical.CheckRecordFinishedOrNotAsync(_examRecordId);
                // The four flags split into two sets. An unfinished record shows write, forward
                // and finish, and a finished one shows review only, the same state
                // OnExamRecordFinished produces.
                WriteReportCommand.IsVisible = !isFinished;
                ShareExamRecordCommand.IsVisible = !isFinished;
                ReviewReportCommand.IsVisible = isFinished;
                FinishCommand.IsVisible = !isFinished;
            }catch(Exception ex){
                Logger.WriteLineError($"ExamRecordInfoViewModel - Initialize ex:{ex}");
            }finally{
                IsBusy = false;
            }
        }

        /// <summary>
        /// Success changes no state here. A failure is logged and a hint is shown, and IsBusy is
        /// cleared in both cases.
        /// </summary>
        private async void OnExecuteFinish(object obj)
        {
            try{
                IsBusy = true;
                await _recordManager.FinishRecordAsync(_examRecordId);
            }catch(Exception ex){
                Logger.WriteLineError($"Finish exam record failed, ex: {ex}");
                _uiManager.ShowHintMessage("FinishExamRecordFailed");
            }finally{
                IsBusy = false;
            }
        }
        /// <summary>
        /// IsBusy clears before the null check, so a record that cannot be found leads to no page
        /// and no message.
        /// </summary>
        private async void OnReviewReportExecute(object obj)
        {
            IsBusy = true;
            var examRecord = await _recordManager.GetExamRecordByIdAsync(_examRecordId);
            IsBusy = false;
            if (examRecord != null)
            {
                var model = new ReportsListViewModel(_examRecordId)
                {
                    ExamViewModel = new ExamRecordViewModel(examRecord)
                };
                await _uiManager.ShowPageAsync<IReportsListViewModel>(model, false, true);
                // Set only after ShowPageAsync completes, whereas the write-report path sets it
                // before opening the editor.
                _recordManager.SelectedExamRecord = examRecord;
            }
        }

        private async void OnShareExamRecordCommandExecute(object obj)
        {
            await _uiManager.ShowPageAsync<IShareExamRecordToFriendsPageViewModel>(new ShareExamRecordToFriendsPageViewModel(_shareExamRecordMessageParameter));
        }

        private async void OnWriteReportCommandExecute(object obj)
        {
            IsBusy = true;
            var examRecord = await _recordManager.GetExamRecordByIdAsync(_examRecordId);
            IsBusy = false;
            if (examRecord != null)
            {
                // The selection is updated before the editor is constructed and shown.
                _recordManager.SelectedExamRecord = examRecord;
                var model = new NewReportEditorPageViewModel(examRecord);
                await _uiManager.ShowPageAsync<INewReportEditorPageViewModel>(model, true, false);
            }
        }

        /// <summary>
        /// The event argument is not inspected, so any finished notification from the manager
        /// switches this page to the review set.
        /// </summary>
        private void OnExamRecordFinished(object sender, ExamRecordFinishedArgs eventArg)
        {
            WriteReportCommand.IsVisible = false;
            ShareExamRecordCommand.IsVisible = false;
            FinishCommand.IsVisible = false;
            ReviewReportCommand.IsVisible = true;
        }

        /// <summary>
        /// Removing the handler here ends the manager's reference to this view model, so later
        /// finished events no longer touch its buttons.
        /// </summary>
        protected override void DoDispose()
        {
            _recordManager.ExamRecordFinished -= OnExamRecordFinished;
            base.DoDispose();
        }
    }
}
