/*
 * Represents one exam or exercise entry in a student's calendar and chains the pages for answering
 * it. The answer command opens the image picker, and choosing an image opens the image processing
 * page for the same distribution record. When that page reports a submission, this item raises
 * SubmitedEvent with its distribution id. The detail command opens the exercise or exam detail
 * page depending on IsExercises.
 */
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class StudentExamCalendarItemViewModel : ViewModel
    {
        private readonly IUIManager _uiManager;
        private DistributionRecord _distributionRecord;
        private List<ExamSubject> _examSubjects;

        /// <summary>
        /// 分配ID。
        /// </summary>
        public string DistributionId { get; set; }

        /// <summary>
        /// 班级名称。
        /// </summary>
        public string ClassName { get; set; }

        /// <summary>
        /// 课程名称。
        /// </summary>
        public string CourseName { get; set; }

        /// <summary>
        /// 考试名称。
        /// </summary>
        public string ExamName { get; set; }

        /// <summary>
        /// 开始时间。
        /// </summary>
        public string StartTimeString { get; set; }

        /// <summary>
        /// 结束时间。
        /// </summary>
        public string EndTimeString { get; set; }

        /// <summary>
        /// 是否为练习。
        /// </summary>
        public bool IsExercises { get; set; }

        /// <summary>
        /// 考试是否正在进行中。
        /// </summary>
        public bool IsUnderWay { get; set; }

        /// <summary>
        /// 作答命令。
        /// </summary>
        public ButtonCommand AnswerCommand { get; set; }

        /// <summary>
        /// 显示考试/练习详细信息命令。
        /// </summary>
        public ButtonCommand ShowDetailCommand { get; set; }

        /// <summary>
        /// 提交试卷。
        /// </summary>
        public event EventHandler<string> SubmitedEvent;

        /// <summary>
        /// 初始化学生考试日历项目视图模型的新实例。
        /// </summary>
        /// <param name="distributionRecord">分配记录。</param>
        public StudentExamCalendarItemViewModel(DistributionRecord distributionRecord)
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _distributionRecord = distributionRecord;
            _examSubjects = distributionRecord.ExamSubjects;

            DistributionId = distributionRecord.Id;
            ClassName = distributionRecord.ClassName;
            CourseName = distributionRecord.CourseName;
            // The name is prefixed with the translated Exercises or Examination label in 【】
            // brackets, followed by the questionnaire name.
            ExamName = $"【{(distributionRecord.IsExercises ? IUS.Common.Utilities.TranslateHelper.Translate("Exercises") : IUS.Common.Utilities.TranslateHelper.Translate("Examination"))}】{distributionRecord.QuestionaireName}";
            StartTimeString = distributionRecord.StartTime.ToString("yyyy-MM-dd HH:mm:ss");
            EndTimeString = distributionRecord.EndTime.ToString("yyyy-MM-dd HH:mm:ss");
            IsExercises = distributionRecord.IsExercises;
            // Evaluated once against the clock at construction, with the start inclusive and the
            // end exclusive. A 09:00–10:00 record counts as under way at 09:00 but not at 10:00,
            // and the value does not update later.
            IsUnderWay = distributionRecord.StartTime <= DateTime.Now && distributionRecord.EndTime > DateTime.Now;
            // The same translated label used as the name prefix is passed as the command's second
            // argument.
            AnswerCommand = new ButtonCommand(OnAnswer, distributionRecord.IsExercises ? IUS.Common.Utilities.TranslateHelper.Translate("Exercises") : IUS.Common.Utilities.TranslateHelper.Translate("Examination"));
            ShowDetailCommand = new ButtonCommand(OnShowDetail);
        }

        /// <summary>
        /// 作答命令回调。
        /// </summary>
        /// <param name="obj">命令参数。</param>
        private void OnAnswer(object obj)
        {
            //选择图像和质控
            var page = new SelectExamImageViewModel();
            // Subscribed before the page is shown, so a selection made on it reaches
            // OnImageDataSelected, which continues the chain.
            page.ImageDataSelected += OnImageDataSelected;
            _uiManager.ShowPageAsync<ISelectExamImageViewModel>(page);
        }

        private void OnShowDetail(object obj)
        {
            if (IsExercises)
            {
                var page = new ReviewExercisesDetaliViewModel(_distributionRecord);
                _uiManager.ShowPageAsync<IReviewExercisesDetaliViewModel>(page);
            }
            else
            {
                var page = new ReviewExamDetaliViewModel(_distributionRecord);
                _uiManager.ShowPageAsync<IReviewExamDetaliViewModel>(page);
            }
        }

        /// <summary>
        /// 图像选择页面进度完成事件。
        /// </summary>
        /// <param name="sender">事件源。</param>
        /// <param name="imageData">图像数据。</param>
        private void OnImageDataSelected(object sender, TeachingTerminalImageData imageData)
        {
            // The processing page gets both the distribution record and the chosen image; its
            // SubmitedEvent is forwarded by OnAnswerSheetSubmited.
            var page = new ImageProcessViewModel(_distributionRecord, imageData);
            page.SubmitedEvent += OnAnswerSheetSubmited;
            _uiManager.ShowPageAsync<IImageProcessViewModel>(page);
        }

        /// <summary>
        /// 答卷提交事件。
        /// </summary>
        /// <param name="sender">事件源。</param>
        /// <param name="e">事件参数。</param>
        private void OnAnswerSheetSubmited(object sender, EventArgs e)
        {
            // Passes on the original sender, the processing page, together with this item's
            // DistributionId, so listeners can tell which calendar entry was submitted.
            SubmitedEvent?.Invoke(sender, DistributionId);
        }
    }
}
