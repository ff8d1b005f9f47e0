/*
 * Wraps a LocalCourse as a list item, exposing information and price that write straight through
 * to the course, plus edit, delete and finish commands whose visibility follows the course state
 * and apply state. Incoming course updates are filtered by course id, copied field by field,
 * announced through property notifications and used to re-evaluate command visibility.
 * CheckBeforeEnterCourse decides whether the course may be entered, and OpenLiveCourseView reuses
 * an open live page for the same course or creates a new one. Finish, delete and edit run
 * asynchronously through TeachingManager and UiManager, reporting outcomes as hint messages or log
 * entries.
 */
using System;
using System.Windows.Input;
using Alsaren.vCloud.Common.Client.Shared.Common.Enums;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Log = Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    internal class UsCourseViewModel : AbstractCourseViewModel
    {

        #region Public properties

        /// <summary>
        /// 课程说明
        /// </summary>
        public string Information
        {
            // No backing field: reads and writes go to the wrapped Course, so the view model and
            // the course never hold different values.
            get { return this.Course.Information; }
            set
            {
                if (this.Course.Information != value)
                {
                    this.Course.Information = value;
                    this.OnPropertyChanged(() => this.Information);
                }
            }
        }

        /// <summary>
        /// 课程费用
        /// </summary>
        public float Price
        {
            get { return this.Course.Price; }
            set
            {
                // Setting the same price again keeps the old price and raises no notification.
                if (this.Course.Price != value)
                {
                    this.Course.Price = value;
                    this.OnPropertyChanged(() => this.Price);
                }
            }
        }

        /// <summary>
        /// 编辑命令
        /// </summary>
        public ButtonCommand EditCommand { get; }

        /// <summary>
        /// 删除命令
        /// </summary>
        public ICommand DeleteCommand { get; }

        public ButtonCommand FinishCommand { get; }

        /// <summary>
        /// Set once in the constructor from the course state; a later State update in
        /// OnCourseDetailUpdated does not change it.
        /// </summary>
        public bool HasEnded { get; set; }

        #endregion

        #region Ctor and initialize

        /// <summary>
        /// 构造函数
        /// </summary>
        public UsCourseViewModel(Managers.Interfaces.Data.Training.LocalCourse course)
            : base(course)
        {
            this.HasEnded = course.State == CourseState.HasEnded;
            this.EditCommand = new ButtonCommand(this.OnExecuteEditAction, "Edit");
            this.DeleteCommand = new ButtonCommand(this.OnDelete, "Delete");
            this.FinishCommand = new ButtonCommand(FinishCourse, "FinishCourse");
            // Must run after the three commands are created, because both visibility methods set
            // IsVisible on them. Both methods can only hide Edit, so it stays hidden if either one
            // hides it.
            this.RefreshCommandsVisibility();
            this.UpdateEditCommandVisibility();
        }

        #endregion

        #region Methods

        #region Private

        /// <summary>
        /// 课程发生变化时执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnCourseDetailUpdated(object sender, CourseDetailUpdateArgs e)
        {
            // Updates for other course ids are ignored. One update can carry several items, and
            // they are applied in list order.
            if (e.CourseId == this.Course.Id)
            {
                foreach (var item in e.Items)
                {
                    switch (item.CourseDetailItemType)
                    {
                        case CourseDetailItemType.Name:
                            Name = item.GetValue<string>();
                            OnPropertyChanged(() => Name);
                            break;

                        case CourseDetailItemType.State:
                            this.State = item.GetValue<CourseState>();
                            this.OnPropertyChanged(() => this.State);
                            // A state change re-evaluates the Finish, Edit and Enter visibility.
                            this.RefreshCommandsVisibility();
                            break;

                        case CourseDetailItemType.StarTime:
                            this.StarTime = item.GetValue<DateTime>();
                            this.OnPropertyChanged(() => this.StarTime);
                            break;

                        case CourseDetailItemType.Duration:
                            this.Duration = item.GetValue<int>();
                            OnPropertyChanged(() => this.Duration);
                            break;

                        case CourseDetailItemType.ApplyState:
                            this.Course.ApplyState = item.GetValue<ApplyState>();
                            // The apply state is stored only on the course, with no property
                            // notification; the Edit button is hidden once it is Passed.
                            this.UpdateEditCommandVisibility();
                            break;

                        case CourseDetailItemType.Poster:
                            this.Course.Poster = item.GetValue<string>();
                            // The new poster value is stored first, so the poster bytes are
                            // rebuilt from it.
                            this.InitializePosterBytes();
                            break;

                        // Information, Price and Deadline items are accepted but not applied, and
                        // item types with no case are skipped.
                        case CourseDetailItemType.Information:
                            break;

                        case CourseDetailItemType.Price:
                            break;

                        case CourseDetailItemType.Deadline:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 根据课程是否允许学生进入页面, 允许的话返回真
        /// </summary>
        /// <returns></returns>
        protected override bool CheckBeforeEnterCourse()
        {
            // Ended or cancelled courses are refused first, each with a hint message.
            if (this.State == CourseState.HasEnded || this.State == CourseState.HasCanceled)
            {
                this.UiManager.ShowHintMessage("CourseHasEnded");
                return false;
            }

            // Entry opens five minutes before the start. With a start at 10:00, entry at 9:54 is
            // refused (6 minutes is over 5) and entry at 9:56 is allowed; a start time in the past
            // gives a negative span and passes.
            if (this.StarTime - DateTime.Now > TimeSpan.FromMinutes(5))
            {
                this.UiManager.ShowHintMessage("CourseNotStarted");
                return false;
            }



            // The result is true only when no student live course page is currently open, and in
            // that case no hint is shown.
            return this.UiManager.GetPage<IStudentLiveCoursePageViewModel>() == null;
        }

        /// <summary>
        /// 更新编辑按钮的可见状态
        /// </summary>
        private void UpdateEditCommandVisibility()
        {
            // This method only ever hides Edit and never makes it visible again.
            if (this.Course.ApplyState == ApplyState.Passed)
            {
                this.EditCommand.IsVisible = false;
            }
        }

        private void RefreshCommandsVisibility()
        {
            // HasEnded hides Finish, Edit and Enter; Started hides Edit and shows Finish;
            // NotStarted hides only Finish and leaves Edit as it was; any other state, such as
            // HasCanceled, changes nothing.
            switch (this.State)
            {
                case CourseState.HasEnded:
                    this.FinishCommand.IsVisible = false;
                    this.EditCommand.IsVisible = false;
                    this.EnterCourseCommand.IsVisible = false;
                    break;

                case CourseState.Started:
                    this.EditCommand.IsVisible = false;
                    this.FinishCommand.IsVisible = true;
                    break;

                case CourseState.NotStarted:
                    this.FinishCommand.IsVisible = false;
                    break;

                default:
                    break;
            }
        }

        private async void FinishCourse(object obj)
        {
            var result = await this.TeachingManager.FinishCourseAsync(this.Course.Id);
            // Only a hint is shown here; the state and command visibility are not changed directly
            // by this method.
            this.UiManager.ShowHintMessage(result == CourseResult.Success ? "HasEnded" : "FinishCourseFailed");
        }

        /// <summary>
        /// 删除课程
        /// </summary>
        private async void OnDelete(object o)
        {

            try
            {
                // A started course is refused before the confirmation dialog appears, so the user
                // is never asked.
                if (this.Course.State == CourseState.Started)
                {
                    this.UiManager.ShowHintMessage("CannotRemoveStartedCourse");
                    return;
                }
                var result = this.UiManager.ShowMessageBox(
                                       "Warning",
                                       "ConfirmToRemoveCourse",
                                       MessageBoxButtonEnum.YesNo);
                // Deletion runs only on Yes and shows no success message; a thrown failure both
                // shows a hint and is logged.
                if (result == MessageBoxResult.Yes)
                {
                    await this.TeachingManager.DeleteCourseAsync(Course.Id);
                }
            }
            catch (Exception e)
            {
                this.UiManager.ShowHintMessage("DeleteCourseFailed");
                Log.Logger.WriteLineError($"Delete course error {e}");
            }
        }


        /// <summary>
        /// 执行点击编辑按钮的动作
        /// </summary>
        private async void OnExecuteEditAction(object o)
        {
            try
            {
                // Each click creates a new edit page view model over the same Course object.
                await this.UiManager.ShowPageAsync<IUsCoursePageViewModel>(new UsCoursePageViewModel(Course));
            }
            catch (Exception e)
            {
                Log.Logger.WriteLineError($"OnExecuteEditAction course ex :{e}");
            }
        }

        protected override async System.Threading.Tasks.Task OpenLiveCourseView()
        {
            var dataContext = this.UiManager.GetPage<ILiveUsCoursePageViewModel>();

            // An existing live page is reused only if it is open, not closed, and bound to this
            // course id; otherwise a new one is created for this course.
            if (dataContext == null || dataContext.IsClosed || dataContext.CourseId != this.Course.Id)
            {
                dataContext = new LiveUsCoursePageViewModel(Course);
            }

            await this.UiManager.ShowPageAsync<ILiveUsCoursePageViewModel>(dataContext, true);
        }
        #endregion

        #endregion
    }
}
