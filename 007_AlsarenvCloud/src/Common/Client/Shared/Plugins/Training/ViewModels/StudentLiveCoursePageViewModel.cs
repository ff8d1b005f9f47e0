/*
 * Student-side live course page: it builds screen, camera and terminal streams from the shared
 * StudentLive model and copies that model's current course into the page whenever the model
 * reports a change. OnCurrentCourseChanged subscribes to course detail updates for a non-null
 * course, and OnCurrentCourseChanging removes that subscription and the chat area when a non-null
 * course is being replaced. Detail updates for the shown course do two things: an ended or
 * cancelled course prompts the user and then closes the page, and a teacher going offline shows a
 * status message. Disposal detaches both event handlers and clears the model's course on a
 * background task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Training;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Page;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    class StudentLiveCoursePageViewModel : AbstractCourseLivePageViewModel,
        IStudentLiveCoursePageViewModel
    {
        /// <summary>
        /// Shared StudentLive model from TrainingManager; its Screen, Camera and Terminal sources
        /// feed Lives, and its CurrentCourse is what this page copies.
        /// </summary>
        private readonly StudentLive _model;

        public StudentLiveCoursePageViewModel() : base()
        {
            this._model = TrainingManager.StudentLive;
            // Order matters: SelectedLive is set to the first entry (Screen) each time a non-null
            // course arrives.
            this.Lives = new List<LiveViewModel>
            {
                new LiveViewModel(this._model.Screen){Description = "Screen"},
                new LiveViewModel(this._model.Camera){Description = "Camera"},
                new LiveViewModel(this._model.Terminal){Description = "Terminal"}
            };
            // Only the model event is wired here; the CourseDetailUpdated handler is attached per
            // course in OnCurrentCourseChanged and removed in OnCurrentCourseChanging and
            // DoDispose.
            this._model.CurrentCourseChanged += this.OnCurrentCourseChanged;
            var systemManager = AppManager.Instance.GetManager<ISystemManager>();
            var speakerVolumeParameter = systemManager.GetParameter<RangeIntParameter>("SpeakerVolume");
            // Without a "SpeakerVolume" parameter, SpeakerVolume is never assigned, so bindings to
            // it must tolerate null.
            if (speakerVolumeParameter != null)
            {
                this.SpeakerVolume = new RangeIntOptionViewModel(
                    speakerVolumeParameter,
                    "{0}");
            }
        }

        private void OnCurrentCourseChanged(object sender, EventArgs e)
        {
            // A null course is copied as well, and both course hooks below then do nothing because
            // they check CurrentCourse for null.
            this.CurrentCourse = this._model.CurrentCourse;
        }

        private async void OnCourseDetailUpdated(object sender, CourseDetailUpdateArgs e)
        {
            try
            {
                var course = this._model.CurrentCourse;
                // Updates for any other course are ignored, and so are all updates when no course
                // is set.
                if (course != null && course.Id == e.CourseId)
                {
                    foreach (var item in e.Items)
                    {
                        if (item.CourseDetailItemType == CourseDetailItemType.State)
                        {
                            var state = item.GetValue<CourseState>();
                            // Ended and cancelled courses both get the same "CourseHasEnded"
                            // prompt.
                            if (state == CourseState.HasEnded || state == CourseState.HasCancelled)
                            {
                                Logger.WriteLineInfo($"Student Receive Course End:{state}");
                                // The message box is shown through the main dispatcher, and the
                                // page closes only after the user answers Ok.
                                PlatformManager.MainDispatcher.Invoke(async () =>
                                {
                                    var result = await this.UiManager.ShowMessageBoxAsync(
                                        "Prompt",
                                        "CourseHasEnded",
                                        MessageBoxButtonEnum.Ok,
                                        this.UiManager.GetCachedPage(typeof(IStudentLiveCoursePageViewModel)));
                                    if (result == MessageBoxResult.Ok)
                                    {
                                        this.OnExecuteClose(null);
                                    }
                                });
                            }
                        }

                        if (item.CourseDetailItemType == CourseDetailItemType.TeacherState)
                        {
                            var teacherState = item.GetValue<TeacherState>();
                            // Online clears the status message by passing null, and any other
                            // teacher state shows "TeacherHasOffline".
                            this.UpdateCourseStateMessage(teacherState == TeacherState.OnLine ? null : "TeacherHasOffline");
                            if (teacherState == TeacherState.OnLine)
                            {
                                // Each online report creates a browse record for this course on
                                // the thread pool; awaiting it holds back the remaining items of
                                // this update until the record call returns.
                                await Task.Run(() => TrainingManager.CreateBrowseTrainingRecord(course.Id,
                                    TrainingType.Course));
                            }
                        }
                    }

                    // Any recorder live already marked finished gets the ended course and video
                    // messages, leaves live mode and is stopped.
                    foreach (var live in Lives)
                    {
                        if (live is RecorderLiveViewModel model)
                        {
                            if (model.IsFinished)
                            {
                                model.CourseStatueMessage = TranslateHelper.Translate("CourseHasEnded");
                                model.RecordStatusMessage = RecordState.VideoFinished.ToString();
                                model.IsFinished = true;
                                model.IsLive = false;
                                model.Stop = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"On Course Detail Updated error:{ex}");
            }
        }

        /// <summary>
        /// On PC logins the model's course is cleared on a background task before the base close
        /// runs; since the method is async void, failures are only logged.
        /// </summary>
        protected override async void OnClosedRequest()
        {
            try
            {
                if (PlatformManager.LoginSource == LoginSource.PersonalComputer)
                {
                    await Task.Run(() =>
                    {
                        _model.CurrentCourse = null;
                    });
                }
                base.OnClosedRequest();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Student live page OnClosed error:{e}");
            }
        }

        /// <summary>
        /// Teardown order: leave full screen, return a landscape mobile screen to portrait, dispose
        /// streams and chat, detach both handlers, then clear the model's course on a task that is
        /// not awaited.
        /// </summary>
        protected override void DoDispose()
        {
            try
            {
                IsFullScreen = false;
                if (PlatformManager.LoginSource == LoginSource.MobileDevice)
                {
                    var screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
                    if (screenStatusManager.CurrentScreenStatus == ScreenStatus.Landscape)
                    {
                        screenStatusManager.ChangeScreenStatus(ScreenStatus.Portrait);
                    }
                }
                foreach (var live in this.Lives)
                {
                    live.Dispose();
                }

                this.ChatArea?.Dispose();

                this._model.CurrentCourseChanged -= this.OnCurrentCourseChanged;
                this.TrainingManager.CourseDetailUpdated -= this.OnCourseDetailUpdated;
                Task.Run(() =>
                {
                    _model.CurrentCourse = null;
                });
            }
            catch (Exception e)
            {                
                Logger.WriteLineError($"Student live page DoDispose error:{e}");
            }
        }

        protected override void OnCurrentCourseChanging()
        {
            // Only an outgoing non-null course has a subscription and a chat area to remove; full
            // screen is left on the UI thread.
            if (this.CurrentCourse != null)
            {
                this.TrainingManager.CourseDetailUpdated -= this.OnCourseDetailUpdated;
                this.ChatArea?.Dispose();
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    this.IsFullScreen = false;
                });
            }
        }

        protected override void OnCurrentCourseChanged()
        {
            // The subscription added here pairs with the removal in OnCurrentCourseChanging; the
            // view updates run on the main dispatcher.
            if (this.CurrentCourse != null)
            {
                this.TrainingManager.CourseDetailUpdated += this.OnCourseDetailUpdated;
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    this.SelectedLive = this.Lives.FirstOrDefault();

                    this.Title = this.CurrentCourse.Name;

                    this.SetChatArea(this.CurrentCourse);

                    // If any stream is already live when the course arrives, any earlier status
                    // message is cleared.
                    if (this.Lives.FirstOrDefault(c => c.IsLive) != null)
                    {
                        this.UpdateCourseStateMessage(null);
                    }
                });
            }
        }

        /// <summary>
        /// Students cannot send chat messages here, so the chat area is locked each time it is
        /// rebuilt.
        /// </summary>
        protected override void AfterChatAreaUpdated()
        {
            this.ChatArea?.ForbiddenSendMessage();
        }
    }
}
