/*
 * Wraps one DistributionRecord for a list of handed-out papers. Its fields are copied once at
 * construction, and its state is turned into a translated status line. The record itself is kept
 * so ShowDetailCommand can open the matching review page. The properties raise no change
 * notifications, so later changes to the record are not shown.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    using IUS.Common.Client.ViewModels;
    using Managers;
    using Managers.Interfaces;
    using Managers.Interfaces.Data.Teaching;
    using vCloud.Protocol.Infrastructures;
    using IUS.Common.Utilities;
    using Plugins.Teaching.Interfaces;

    /// <summary>
    /// 分发记录_模型
    /// </summary>
    public class DistributionRecordViewModel : ViewModel
    {
        /// <summary>
        /// Kept for OnShowDetail, which picks the review page from it and passes it on.
        /// </summary>
        private DistributionRecord _record;
        public string Id { get; set; }
        public string ClassName { get; set; }

        public string QuestionaireName { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// True only for records that have not started.
        /// </summary>
        public bool CanRevert { get; set; }
        public IEnumerable<ExamSubject> ExamSubjects { get; set; }

        public ButtonCommand ShowDetailCommand { get; set; }

        public string StateInfo { get; set; }

        public bool IsExercises { get; set; }

        public DistributionRecordViewModel(DistributionRecord record)
        {

            _record = record;
            Id = record.Id;
            ClassName = record.ClassName;
            // Prefixes the name with the translated kind in 【】, so an exercise reads as
            // 【translated Exercises】 followed by its name.
            QuestionaireName = $"【{(record.IsExercises ? TranslateHelper.Translate("Exercises") : TranslateHelper.Translate("Examination"))}】{record.QuestionaireName}";
            StartTime = record.StartTime;
            EndTime = record.EndTime;
            CreateTime = record.CreateTime;
            ExamSubjects = record.ExamSubjects;
            IsExercises = record.IsExercises;
            // Only NotStarted sets CanRevert, and every other state leaves it false; states not
            // listed show the Unknown text.
            switch (record.State)
            {
                case ExamState.NotStarted:
                    CanRevert = true;
                    StateInfo = TranslateHelper.Translate("NotStarted");
                    break;
                case ExamState.FullySubmitted:
                    // SubmitedInfo fills the placeholder in the translated submitted-details text.
                    StateInfo = string.Format(TranslateHelper.Translate("ExamSubmitedDetails"), record.SubmitedInfo);
                    break;
                case ExamState.Over:
                    StateInfo = TranslateHelper.Translate("CourseEnded");
                    break;
                case ExamState.Deleted:
                    StateInfo = TranslateHelper.Translate("CourseCanceled");
                    break;
                default:
                    StateInfo = TranslateHelper.Translate("Unknown");
                    break;
            }


            ShowDetailCommand = new ButtonCommand(OnShowDetail, string.Empty);
        }

        /// <summary>
        /// Picks the exercises or exam review page from the record's own flag rather than the
        /// IsExercises property, and does not wait for the page to show.
        /// </summary>
        private void OnShowDetail(object obj)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            if (_record.IsExercises)
            {
                var viewModel = new ReviewExercisesDetaliViewModel(_record);
                uiManager.ShowPageAsync<IReviewExercisesDetaliViewModel>(viewModel);
            }
            else
            {
                var viewModel = new ReviewExamDetaliViewModel(_record);
                uiManager.ShowPageAsync<IReviewExamDetaliViewModel>(viewModel);
            }
        }
    }
}
