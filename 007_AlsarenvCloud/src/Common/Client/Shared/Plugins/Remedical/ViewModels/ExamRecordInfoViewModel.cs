/*
 * Drives a page for one exam record, named by the ExamRecordId in the share parameter. It loads
 * that record's exam data and shows write-report, forward, finish or review-report buttons
 * depending on whether the record is finished. Loading starts from the constructor through an
 * async void Initialize, so the constructor returns before the data and button states are set. The
 * manager's ExamRecordFinished event switches the buttons to the finished layout, and closing
 * unsubscribes from it before raising ClosedRequest.
 */
using System;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Remedical;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels
{
    public class ExamRecordInfoViewModel : ExamRecordInfoViewModelBase, IShareExamRecordPageViewModel
    {
        private readonly string _examRecordId;
        private readonly ShareExamRecordMessageParameter _shareExamRecordMessageParameter;
        private readonly Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.IExamRecordManager _recordManager;
        private IvCloudClientManager _cloudClientManager;

        public event EventHandler ClosedRequest; 

        public event EventHandler MinimizedRequest;
        
        public bool IsClosed { get; set; }
        
        public ButtonCommand CloseCommand { get; }

        public ButtonCommand WriteReportCommand { get; }

        public ButtonCommand ShareExamRecordCommand { get; }
        
        public ButtonCommand ReviewReportCommand { get; }
        
        public ButtonCommand FinishCommand { get; }
        
        public ExamRecordInfoViewModel(ShareExamRecordMessageParameter shareExamRecordMessageParameter)
        {
            _shareExamRecordMessageParameter = shareExamRecordMessageParameter;
            _examRecordId = shareExamRecordMessageParameter.ExamRecordId;
            _cloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            CloseCommand = new ButtonCommand(OnExecuteClose, "Close");
            WriteReportCommand = new ButtonCommand(OnWriteReportCommandExecute, "WriteReport");
            ShareExamRecordCommand = new ButtonCommand(OnShareExamRecordCommandExecute, "Forward");
            ReviewReportCommand = new ButtonCommand(OnReviewReportExecute, "ReviewReport");
            FinishCommand = new ButtonCommand(OnExecuteFinish, "Finish");
            _recordManager = AppManager.Instance.GetManager<Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.IExamRecordManager>();
            // This subscription is removed only in OnExecuteClose, not by a dispose override in
            // this class.
            _recordManager.ExamRecordFinished += OnExamRecordFinished;
            Initialize();
        }

        public bool CanLeave()
        {
            // Always allows navigating away; there is no unsaved-state check.
            return true;
        }

        public void OnClosed()
        {
            
        }

        private async void OnExecuteFinish(object obj)
        {
            try
            {
                IsBusy = true;
                await _recordManager.FinishRecordAsync(_examRecordId);
            }
            catch (Exception e)
            {
                // The connection state decides the message: while connected the error is logged
                // and reported as a finish failure, otherwise the user is told the account is
                // logging in again.
                if (_cloudClientManager.IsConnected)
                {
                    Logger.WriteLineError(string.Format("Finish exam record failed, ex: {0}", e));
                    UiManager.ShowHintMessage("FinishExamRecordFailed");
                }
                else
                {
                    UiManager.ShowHintMessage("AccountRelogining");
                }
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void Initialize()
        {
            try
            {
                IsBusy = true;
                // Connected: exam data for the record is loaded and the server is asked whether
                // the record is finished. A finished record shows only ReviewReport; an open one
                // shows WriteReport, Forward and Finish.
                if (_cloudClientManager.IsConnected)
                {
                    var datas = await ExamDataManager.GetExamDatasByExamRecordIdAsync(_examRecordId);
                    AddItems(datas);

                    var isFinished = await _cloudClientManager.Remedical.CheckRecordFinishedOrNotAsync(_examRecordId);
                    WriteReportCommand.IsVisible = !isFinished;
                    ShareExamRecordCommand.IsVisible = !isFinished;
                    ReviewReportCommand.IsVisible = isFinished;
                    FinishCommand.IsVisible = !isFinished;
                }
                else
                {
                    // Offline, only WriteReport stays visible, since forwarding, finishing and
                    // reviewing are not offered without a connection.
                    WriteReportCommand.IsVisible = true;
                    ShareExamRecordCommand.IsVisible = false;
                    ReviewReportCommand.IsVisible = false;
                    FinishCommand.IsVisible = false;
                }
            }
            catch (Exception e)
            {
                // Any failure, including a failed finished-state check after the data was added,
                // is only logged, so the buttons keep whatever visibility they had.
                Logger.WriteLineError($"ExamRecordInfoViewModel - Initialize ex:{e}");
            }
            finally
            {
                IsBusy = false;
            }
            
        }

        private async void OnShareExamRecordCommandExecute(object obj)
        {
            // The share page gets the same parameter this view was built from.
            await UiManager.ShowPageAsync<IShareExamRecordToFriendsPageViewModel>(
                new ShareExamRecordToFriendsPageViewModel(_shareExamRecordMessageParameter));
        }

        private async void OnWriteReportCommandExecute(object obj)
        {
            try
            {
                var examRecord = await _recordManager.GetExamRecordByIdAsync(_examRecordId);
                // A null record means no editor is opened and no message is shown.
                if (examRecord != null)
                {
                    var newReportEditorPageViewModel = new NewReportEditorPageViewModel(examRecord);
                    await UiManager.ShowPageAsync<INewReportEditorPageViewModel>(newReportEditorPageViewModel, true);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"ExamRecordInfoViewModel - OnWriteReportCommandExecute ex:{e}");
            }
        }

        private async void OnReviewReportExecute(object obj)
        {
            await UiManager.ShowPageAsync<IReportsListViewModel>(new ReportsListViewModel(_examRecordId));
        }
        
        /// <summary>
        /// Applies the same button layout as a finished record in Initialize: ReviewReport is the
        /// only button left visible.
        /// </summary>
        private void OnExamRecordFinished(object sender, ExamRecordFinishedArgs eventArg)
        {
            WriteReportCommand.IsVisible = false;
            ShareExamRecordCommand.IsVisible = false;
            FinishCommand.IsVisible = false;
            ReviewReportCommand.IsVisible = true;
        }

        protected virtual void OnExecuteClose(object o)
        {
            // Unsubscribing before raising ClosedRequest stops the closed page from reacting to
            // later finish events.
            _recordManager.ExamRecordFinished -= OnExamRecordFinished;
            OnClosedRequest();
        }

        protected virtual void OnClosedRequest()
        {
            ClosedRequest?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Empty override: this page keeps its groups when the grouping mode changes instead of
        /// rebuilding them.
        /// </summary>
        protected override void OnIsGroupbyApplicationValueChanged(object sender, EventArgs eventArgs)
        {
        }
    }
}
