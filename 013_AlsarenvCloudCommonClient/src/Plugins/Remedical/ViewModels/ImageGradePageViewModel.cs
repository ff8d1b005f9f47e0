/*
 * Edits the current account's score and comment for one exam image in a modal page. The
 * constructor reuses that account's existing comment or builds a new one tied to the exam. It then
 * fills the fields from the model's default values, falling back to the stored content and score.
 * Submit awaits either a create call or an update call. On success it stores the submitted values
 * as the new defaults and closes the page. On failure it logs the error and leaves the page open.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    /// <summary>
    /// 图片检查页ViewModel
    /// </summary>
    public class ImageGradePageViewModel : ModalPageViewModel, IImageGradePageViewModel
    {
        /// <summary>
        /// 检查数据管理
        /// </summary>
        private readonly IExamDataManager _examDataManager;

        /// <summary>
        /// 要创建或者更新的数据
        /// </summary>
        private readonly ExamDataComment _model;
        /// <summary>
        /// 是否是新建
        /// </summary>
        private readonly bool _isNew;
        /// <summary>
        /// 评分
        /// </summary>
        public int Score
        {
            // The model score is cast to int, so any fractional part is dropped in the view.
            get { return (int)_model.Score; }
            set
            {
                if (_model.Score != value)
                {
                    _model.Score = value;
                    OnPropertyChanged(() => Score);
                }
            }
        }

        /// <summary>
        /// 评语
        /// </summary>
        public string Comment
        {
            get { return _model.Content; }
            set
            {
                if (_model.Content != value)
                {
                    _model.Content = value;
                    OnPropertyChanged(() => Comment);
                    // Refreshes the remaining-character note after each comment change.
                    UpdateNote();
                }
            }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Note { get; set; }

        public ImageGradePageViewModel(ExamData examData)
        {
            CloseCommand.Description = "Cancel";
            _examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
            var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            // Looks for a comment written by the signed-in account. If none exists, the page works
            // in create mode.
            var data = examData.Comments.FirstOrDefault(x => x.CreatorId == localDataManager.AccountId);
            if (data == null)
            {
                _isNew = true;
                data = new ExamDataComment { ExamDataId = examData.Id };
            }
            _model = data;
            UpdateNote();

            // An empty DefaultContent falls back to the stored comment text, so the editor opens
            // with the previous comment.
            if (string.IsNullOrEmpty(_model.DefaultContent))
            {
                _model.DefaultContent = Comment;
            }
            // Setting Comment here goes through the setter, which refreshes the note again when
            // the text changes.
            Comment = _model.DefaultContent;

            // A DefaultScore of exactly 0.0 counts as unset and is replaced by the stored score.
            if (_model.DefaultScore.Equals(0.0))
            {
                _model.DefaultScore = Score;
            }
            Score = (int)_model.DefaultScore;
        }

        private void UpdateNote()
        {
            if (!string.IsNullOrEmpty(Comment))
            {
                // Counts down from a limit of 120 characters. For example, a 30-character comment
                // gives 90, and a comment longer than 120 gives a negative number.
                Note = string.Format(TranslateHelper.Translate("RemainingCharactersMessage"), 120 - Comment.Length);

            }
            else
            {
                Note = string.Format(TranslateHelper.Translate("RemainingCharactersMessage"), 120);
            }
            OnPropertyChanged(() => Note);
        }

        /// <summary>
        /// 完成
        /// </summary>
        protected override void OnExecuteSubmitCommand(object o)
        {
            // An empty comment blocks submission with a hint. The score alone is not enough.
            if (string.IsNullOrEmpty(Comment))
            {
                AppManager.Instance.GetManager<IUIManager>().ShowHintMessage("ImageCommentRequired");
                return;
            }

            Submit();
        }

        /// <summary>
        /// Declared async void, so exceptions are caught inside. Any failure in the create or
        /// update call is only logged, and the page stays open with Result unchanged.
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
                Result = ModalPageResult.Success;
                // The defaults are updated only after a successful save, so the next opening
                // starts from what was saved.
                _model.DefaultContent = Comment;
                _model.DefaultScore = Score;
                OnClosedRequest();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"CreateOrUpateWorkOrder ex: {e}");
            }
            finally
            {
                // Runs on both success and failure, so the busy indicator never stays on after the
                // call.
                IsBusy = false;
            }


        }
    }
}
