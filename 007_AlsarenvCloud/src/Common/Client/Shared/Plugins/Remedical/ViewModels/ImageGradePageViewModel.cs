/*
 * Backs a modal page where the signed-in account grades an exam image with an integer score and a
 * required comment. The constructor finds that account's comment in the exam data or starts a new
 * one. It then restores the last submitted text and score from the model's default fields. Score
 * and Comment read and write the model directly, and each Comment change refreshes the
 * remaining-characters Note. Submitting creates or updates the comment through the exam data
 * manager.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Page;
using Alsaren.IUS.Common.Log;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels
{
    public class ImageGradePageViewModel : ModalPageViewModel, IImageGradePageViewModel
    {
        #region Properties
        public int Score
        {
            get => (int)_model.Score;
            set
            {
                if (_model.Score != value)
                {
                    _model.Score = value;
                    OnPropertyChanged(() => Score);
                }
            }
        }

        public string Comment
        {
            get => _model.Content;
            set
            {
                if (_model.Content != value)
                {
                    _model.Content = value;
                    OnPropertyChanged(() => Comment);
                    // Keeps the remaining-characters Note in step with each text change.
                    UpdateNote();
                }
            }
        }

        public string Note { get; set; }

        #endregion Properties

        private readonly IExamDataManager _examDataManager;
        private readonly ExamDataComment _model;
        private readonly bool _isNew = false;

        public ImageGradePageViewModel(ExamData examData)
        {
            CloseCommand.Description = "Cancel";
            _examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
            var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            // Matches the comment written by the signed-in account; when one is found, edits go
            // straight into that same object held in examData.Comments.
            var currentScore = examData.Comments.FirstOrDefault(x => x.CreatorId == localDataManager.AccountId);
            if (currentScore == null)
            {
                // A new comment is not added to examData.Comments here; _isNew makes Submit create
                // it on the server instead of updating it.
                _isNew = true;
                currentScore = new ExamDataComment { ExamDataId = examData.Id };
            }
            _model = currentScore;
            UpdateNote();

            // On first open the defaults are seeded from the model's current text; assigning
            // Comment back then raises no change because the values are equal.
            if (string.IsNullOrEmpty(_model.DefaultContent))
            {
                _model.DefaultContent = Comment;
            }
            Comment = _model.DefaultContent;

            // Zero counts as unset: with DefaultScore 0 and Score 4, DefaultScore becomes 4 and
            // Score stays 4.
            if (0d.Equals(_model.DefaultScore))
            {
                _model.DefaultScore = Score;
            }
            Score = (int)_model.DefaultScore;
        }

        private void UpdateNote()
        {
            // A 20-character comment gives 120 - 20 = 100; a null or empty comment shows the full
            // 120.
            const int defaultTotalLength = 120;
            Note = !string.IsNullOrEmpty(Comment)
                 ? string.Format(TranslateHelper.Translate("RemainingCharactersMessage"), defaultTotalLength - Comment.Length)
                 : string.Format(TranslateHelper.Translate("RemainingCharactersMessage"), defaultTotalLength);

            // Note is a plain auto-property, so its change notification is raised by hand here.
            OnPropertyChanged(() => Note);
        }

        protected override void OnExecuteSubmitCommand(object o)
        {
            // An empty comment only shows a hint and leaves the page open without calling the
            // server.
            if (string.IsNullOrEmpty(Comment))
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                uiManager.ShowHintMessage("ImageCommentRequired");
                return;
            }

            Submit();
        }

        /// <summary>
        /// Runs as async void, so errors are caught and logged below; on failure OnClosedRequest is
        /// skipped and the page stays open.
        /// </summary>
        private async void Submit()
        {
            try
            {
                IsBusy = true;

                if (_isNew)
                {
                    await _examDataManager.CreateCommentAsync(_model);
                }
                else
                {
                    await _examDataManager.UpdateCommentAsync(_model);
                }
                Result = ModalPageResult.Submit;
                // The defaults change only after the server call returns, so a failed submit keeps
                // the previous defaults for the next open.
                _model.DefaultContent = Comment;
                _model.DefaultScore = Score;
                OnClosedRequest();
            }
            catch (System.Exception ex)
            {
                Logger.WriteLineError($"CreateOrUpateWorkOrder ex: {ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
