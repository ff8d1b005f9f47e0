/*
 * Wraps one distribution record for display in a list. The constructor copies the record's fields
 * and prefixes the name with a translated exercise or exam label. It also turns the record's state
 * into translated status text and decides whether the distribution may be reverted. The record
 * itself is kept so the detail command can later open a review page built from it, and that page
 * is chosen by the same IsExercises flag.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class DistributionRecordViewModel : ViewModel
    {
        #region [Variables]
        /// <summary>
        /// Held only so OnShowDetail can pass the whole record to a review page. The scalar display
        /// properties are copied once in the constructor and are not re-read from it.
        /// </summary>
        private DistributionRecord _record;

        #endregion

        #region [Properties]
        /// <summary>
        /// 问卷分发ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 班级名称
        /// </summary>
        public string ClassName { get; set; }

        /// <summary>
        /// 问卷名称
        /// </summary>
        public string QuestionaireName { get; set; }


        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        ///结束时间
        /// </summary>
        public DateTime EndTime { get; set; }

        /// <summary>
        ///发布时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 撤回标识
        /// </summary>
        public bool CanRevert { get; set; }

        /// <summary>
        /// 题目科目
        /// </summary>
        public IEnumerable<ExamSubject> ExamSubjects { get; set; }
        #region [Command]

        /// <summary>
        /// 显示详情
        /// </summary>
        public ButtonCommand ShowDetailCommand { get; set; }
        #endregion

        /// <summary>
        /// Translated status text, filled by the constructor's switch on record.State.
        /// </summary>
        public string StateInfo { get; set; }

        public bool IsExercises { get; set; }
        #endregion

        #region [Public Methods]

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="record"></param>
        public DistributionRecordViewModel(DistributionRecord record)
        {
            _record = record;
            Id = record.Id;
            ClassName = record.ClassName;
            // For example, an exercise record named "Unit 1" becomes the translated "Exercises"
            // text in 【】 brackets followed by "Unit 1", and a non-exercise record gets the
            // "Examination" text instead.
            QuestionaireName = $"【{(record.IsExercises ? TranslateHelper.Translate("Exercises") : TranslateHelper.Translate("Examination"))}】{record.QuestionaireName}";
            StartTime = record.StartTime;
            EndTime = record.EndTime;
            CreateTime = record.CreateTime;
            ExamSubjects = record.ExamSubjects;

            IsExercises = record.IsExercises;

            // Only NotStarted sets CanRevert to true, so every other state leaves it at its
            // default false. Started fills the translated format string with record.SubmitedInfo.
            // A state value not listed here falls to "Unknown".
            switch (record.State)
            {
                case ExamState.NotStarted:
                    CanRevert = true;
                    StateInfo = TranslateHelper.Translate("NotStarted");
                    break;
                case ExamState.Started:
                    StateInfo = string.Format(TranslateHelper.Translate("ExamSubmitedDetails"), record.SubmitedInfo);
                    break;
                case ExamState.HasEnded:
                    StateInfo = TranslateHelper.Translate("CourseEnded");
                    break;
                case ExamState.HasCancelled:
                    StateInfo = TranslateHelper.Translate("CourseCanceled");
                    break;
                default:
                    StateInfo = TranslateHelper.Translate("Unknown");
                    break;
            }

            // Built after _record is assigned, so the handler always finds the record set.
            ShowDetailCommand = new ButtonCommand(OnShowDetail);
        }
        #endregion

        #region [Event Methods]
        /// <summary>
        /// The review page is chosen by the record's IsExercises flag. The new page view model gets
        /// the full record, and the task returned by ShowPageAsync is not awaited.
        /// </summary>
        private void OnShowDetail(object obj)
        {
            IUIManager uiManager = AppManager.Instance.GetManager<IUIManager>();
            if (_record.IsExercises)
            {
                ReviewExercisesDetaliViewModel viewModel = new ReviewExercisesDetaliViewModel(_record);
                uiManager.ShowPageAsync<IReviewExercisesDetaliViewModel>(viewModel);
            }
            else
            {
                ReviewExamDetaliViewModel viewModel = new ReviewExamDetaliViewModel(_record);
                uiManager.ShowPageAsync<IReviewExamDetaliViewModel>(viewModel);
            }
        } 
        #endregion
    }
}
