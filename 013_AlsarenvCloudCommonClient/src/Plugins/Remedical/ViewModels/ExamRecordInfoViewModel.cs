/*
 * Shows the exam datas of one shared exam record and decides which actions (write report, forward,
 * finish, review report) are visible, based on the account's features, the connection state and
 * whether the record is finished. The constructor reads the record id from the share parameter,
 * builds the commands, subscribes to the record manager's ExamRecordFinished event and starts the
 * async load without awaiting it. When the record finishes, the action buttons give way to review
 * report. Closing unsubscribes, clears the manager's selected record and raises ClosedRequest. The
 * base class keeps the patient info properties of the last clicked image.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Remedical;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using System.Windows.Input;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public class ExamRecordInfoViewModel : ExamRecordInfoViewModelBase, IShareExamRecordPageViewModel
    {
        #region Fields

        private readonly string _examRecordId;
        /// <summary>
        /// Fetched with the same GetManager call as _recordManager; this field handles the
        /// chat-related state and the initial load.
        /// </summary>
        private readonly IExamRecordManager _examRecordMananer;
        readonly IAccountManager _accountManager;
        readonly ShareExamRecordMessageParameter _shareExamRecordMessageParameter;
        private readonly IExamRecordManager _recordManager;
        private IvCloudClientManager _cloudClientManager;
        #endregion

        #region Properties
        /// <summary>
        /// Raised by OnClosedRequest after the selected exam record has been cleared.
        /// </summary>
        public event EventHandler ClosedRequest;
        public event EventHandler MinimizedRequest;
        public bool IsClosed { get; set; }
        public ButtonCommand CloseCommand { get; private set; }
        public ButtonCommand WriteReportCommand { get; private set; }
        public ButtonCommand ShareExamRecordCommand { get; private set; }
        public ButtonCommand ReviewReportCommand { get; private set; }
        public ButtonCommand FinishCommand { get; private set; }
        #endregion
        #region Constructors
        public ExamRecordInfoViewModel(ShareExamRecordMessageParameter shareExamRecordMessageParameter,
                                       bool isFromCommunity = false)
        {
            _shareExamRecordMessageParameter = shareExamRecordMessageParameter;
            _examRecordId = shareExamRecordMessageParameter.ExamRecordId;
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _examRecordMananer = AppManager.Instance.GetManager<IExamRecordManager>();
            // Stores the record id on the shared manager so other code using that manager knows
            // which record this chat concerns.
            _examRecordMananer.ExamRecordIdOfChat = _examRecordId;
            // The account is treated as a report auditor when any of its features is named exactly
            // "ReportAuditor".
            var isReportAuditor = _accountManager.CurrentAccountDetail.Features.FirstOrDefault(x => x.Name == "ReportAuditor") != null;
            _cloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            CloseCommand = new ButtonCommand(OnExecuteClose, "Close");
            WriteReportCommand = new ButtonCommand(OnWriteReportCommandExecute, "WriteReport");
            ShareExamRecordCommand = new ButtonCommand(OnShareExamRecordCommandExecute, "Forward");
            ReviewReportCommand = new ButtonCommand(OnReviewReportExecute, "ReviewReport");
            FinishCommand = new ButtonCommand(OnExecuteFinish, "Finish");
            // Auditors lose the editing actions up front; when connected, Initialize leaves these
            // three untouched for auditors, so they stay hidden.
            if (isReportAuditor)
            {
                WriteReportCommand.IsVisible = false;
                ShareExamRecordCommand.IsVisible = false;
                FinishCommand.IsVisible = false;
            }
            _recordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            // Removed again only in OnExecuteClose, so the handler keeps firing until the close
            // command runs.
            _recordManager.ExamRecordFinished += OnExamRecordFinished;
            Initialize(isReportAuditor);
        }
        #endregion
        /// <summary>
        /// Navigation away is never blocked by this page.
        /// </summary>
        public bool CanLeave()
        {
            return true;
        }
        public void OnClosed() { }
        #region Methods
        /// <summary>
        /// The visibility change after a successful finish comes from the ExamRecordFinished event,
        /// not from this method.
        /// </summary>
        private async void OnExecuteFinish(object obj)
        {
            try
            {
                IsBusy = true;
                await _recordManager.FinishRecordAsync(_examRecordId);
            }
            catch (Exception ex)
            {
                // A failure while disconnected is reported as a relogin in progress rather than
                // logged as an error.
                if (_cloudClientManager.IsConnected)
                {
                    Logger.WriteLineError($"Finish exam record failed, ex: {ex}");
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
        /// <summary>
        /// Runs unawaited from the constructor, so the buttons keep their constructor visibility
        /// until this completes; IsBusy covers the wait. Any exception is logged and IsBusy is
        /// reset in finally.
        /// </summary>
        private async void Initialize(bool isReportAuditor)
        {
            try
            {
                IsBusy = true;
                _examRecordMananer.IfFromChat = true;
                if (_cloudClientManager.IsConnected)
                {
                    // Example: connected, not an auditor, record unfinished gives write, forward
                    // and finish visible and review hidden; a finished record flips all four.
                    var isFinished = await _cloudClientManager.Remedical.CheckRecordFinishedOrNotAsync(_examRecordId);
                    if (!isReportAuditor)
                    {
                        WriteReportCommand.IsVisible = !isFinished;
                        ShareExamRecordCommand.IsVisible = !isFinished;
                        FinishCommand.IsVisible = !isFinished;
                    }
                    // Exam datas are only loaded while connected; offline the list stays empty.
                    var examDatas = await ExamDataManager.GetExamDatasByExamRecordIdAsync(_examRecordId);
                    AddItems(examDatas);
                    ReviewReportCommand.IsVisible = isFinished;
                }
                else
                {
                    // Offline only report writing is offered, whatever the auditor flag.
                    WriteReportCommand.IsVisible = true;
                    ShareExamRecordCommand.IsVisible = false;
                    ReviewReportCommand.IsVisible = false;
                    FinishCommand.IsVisible = false;
                }

                // Checked after both branches, so quality control accounts end up with write and
                // finish hidden even when the branches above showed them.
                if(_cloudClientManager.Remedical.IfCurrenntAccountHasQualityControlJurisdiction())
                {
                    WriteReportCommand.IsVisible = false;
                    FinishCommand.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"ExamRecordInfoViewModel - Initialize ex:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void OnShareExamRecordCommandExecute(object obj)
        {
            // The forward page receives the same share parameter this page was built from.
            await UiManager.ShowPageAsync<IShareExamRecordToFriendsPageViewModel>(new ShareExamRecordToFriendsPageViewModel(_shareExamRecordMessageParameter));
        }
        private async void OnWriteReportCommandExecute(object obj)
        {
            try
            {
                // When no record is found for the id, nothing is opened and no message is shown.
                var examRecord = await _recordManager.GetExamRecordByIdAsync(_examRecordId);
                var remedicalManager = AppManager.Instance.GetManager<IExamRecordManager>();
                var examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
                if (examRecord != null)
                {
                    // The record must be selected on the manager before the selected exam datas
                    // are reloaded, so the editor sees this record's datas.
                    remedicalManager.SelectedExamRecord = examRecord;
                    await examDataManager.GetSelectedExamDatasAsync(false);
                    var newReportEditorPageViewModel = new NewReportEditorPageViewModel(examRecord, null, false);
                    await UiManager.ShowPageAsync<INewReportEditorPageViewModel>(newReportEditorPageViewModel, true);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"ExamRecordInfoViewModel - OnWriteReportCommandExecute ex:{ex}");
            }
        }
        private async void OnReviewReportExecute(object obj)
        {
            await UiManager.ShowPageAsync<IReportsListViewModel>(new ReportsListViewModel(_examRecordId));
        }
        /// <summary>
        /// Puts the buttons into the finished state, the same as Initialize produces for a finished
        /// record and a non-auditor.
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
            // Unsubscribing first stops a later finish event from changing this closed page's
            // buttons.
            _recordManager.ExamRecordFinished -= OnExamRecordFinished;
            OnClosedRequest();
        }
        protected virtual void OnClosedRequest()
        {
            // ClearExamDatas is async void and not awaited, so ClosedRequest is raised before its
            // reload completes.
            ClearExamDatas();
            ClosedRequest?.Invoke(this, EventArgs.Empty);
        }

        private async void ClearExamDatas()
        {
            var remedicalManager = AppManager.Instance.GetManager<IExamRecordManager>();
            var examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
            // Clearing the selection and reloading leaves the manager with no selected record and
            // refreshed selected datas for the next page.
            remedicalManager.SelectedExamRecord = null;
            await examDataManager.GetSelectedExamDatasAsync(false);
        }

        /// <summary>
        /// Empty override, so grouping changes have no effect on this view.
        /// </summary>
        protected override void OnIsGroupbyApplicationValueChanged(object sender, EventArgs eventArgs)
        {

        }
        #endregion

    }
    /// <summary>
    /// Adds the image click command and the patient info shown for the clicked image to the exam
    /// datas view model.
    /// </summary>
    public abstract class ExamRecordInfoViewModelBase : AbstractExamDatasViewModel
    {
        #region Properties
        public ICommand SingleClickImageCommand { get; }

        public IEnumerable<PatienInfoProperty> PatienInfoProperties { get; protected set; }
        #endregion

        #region Constructors
        protected ExamRecordInfoViewModelBase()
        {
            SingleClickImageCommand = new RelayCommand(OnExecuteSingleClickImage);
        }
        #endregion
        /// <summary>
        /// Arguments that are not an ExamDataViewModel are ignored and the current patient info
        /// stays.
        /// </summary>
        protected virtual void OnExecuteSingleClickImage(object o)
        {
            if(o is ExamDataViewModel examDataViewModel)
            {
                PatienInfoProperties = examDataViewModel.PatienInfoProperties;
                // The setter raises no notification itself, so the change is announced here.
                OnPropertyChanged(() => PatienInfoProperties);
            }
        }
    }
}
