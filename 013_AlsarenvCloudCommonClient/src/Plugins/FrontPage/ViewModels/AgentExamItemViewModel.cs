/*
 * Wraps one ExamInfo for the assessment list. The constructor starts a background score query
 * whose result sets IsCompleteExam and IsPassExam with change notifications. The end state is
 * computed from the clock on every read. EnterExamCommand opens the answer page for this exam's
 * Id.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels
{
    /// <summary>
    /// An exam of the dealer assessment: whether it is over, handed in and passed (from the
    /// user's score), and the command that opens it while it runs.
    /// </summary>
    public class AgentExamItemViewModel : ViewModel
    {
        private bool _isCompleteExam;
        private bool _isPassExam;

        public ExamInfo ExamInfo { get; }

        public ButtonCommand EnterExamCommand { get; }

        /// <summary>
        /// Compared with local time on each read and raises no change notice, so a binding sees a
        /// new value only when it reads again.
        /// </summary>
        public bool IsEndExam => ExamInfo.EndTime < DateTime.Now;

        public bool IsShowExamCommand => !IsEndExam;

        public bool IsCompleteExam
        {
            get => _isCompleteExam;
            private set
            {
                _isCompleteExam = value;
                OnPropertyChanged(() => IsCompleteExam);
            }
        }

        public bool IsPassExam
        {
            get => _isPassExam;
            private set
            {
                _isPassExam = value;
                OnPropertyChanged(() => IsPassExam);
            }
        }

        public AgentExamItemViewModel(ExamInfo examInfo)
        {
            ExamInfo = examInfo;
            EnterExamCommand = new ButtonCommand(OnEnterExam, "EnterExam");
            // Not awaited. LoadScoreAsync logs its own failures, and both flags stay false until
            // it finishes.
            Task.Run(LoadScoreAsync);
        }

        private async Task LoadScoreAsync()
        {
            try
            {
                var result = await AppManager.Instance.GetManager<IFrontPageManager>().GetExamScoreInfoAsync(ExamInfo.Id);
                // A null result leaves both flags false.
                if (result != null)
                {
                    // Handed in means at least one submission.
                    IsCompleteExam = result.SubmitCount > 0;
                    // Passing needs a submission plus either no pass mark or a score at or above
                    // it. With pass mark 60, a score of 60 passes and 59 fails. With no pass mark,
                    // any submission passes.
                    IsPassExam = IsCompleteExam && (!ExamInfo.HasPassScore || result.CurrentScore >= ExamInfo.PassScore);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Load exam score of {ExamInfo.Id} error:{e}");
            }
        }

        private async void OnEnterExam(object obj)
        {
            await AppManager.Instance.GetManager<IUIManager>().ShowPageAsync<IAnswerContestPageViewModel>(
                new AnswerContestPageViewModel(ExamInfo.Id, true));
        }
    }
}
