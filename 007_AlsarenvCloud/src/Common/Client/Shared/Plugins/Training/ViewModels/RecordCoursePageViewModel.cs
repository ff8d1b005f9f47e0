/*
 * Drives the recorder page that shows the screen, camera and terminal streams of the shared
 * recorder live model, one recorder panel each. When the model's current course changes, the page
 * copies it into CurrentCourse. OnCurrentCourseChanging and OnCurrentCourseChanged move the
 * course-detail subscription from the old course to the new one and reset every panel to waiting.
 * A pushed HasEnded state for the current course marks every panel finished. Closing or disposing
 * the page clears the model's current course.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Managers.Training;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    internal class RecordCoursePageViewModel : AbstractCourseLivePageViewModel, IRecordCoursePageViewModel
    {
        #region Fields

        private readonly RecorderLive _model;

        #endregion Fields

        #region Properties

        public ICommand OpenRecorderFolder { get; }

        #endregion Properties

        #region Constructors

        public RecordCoursePageViewModel()
        {
            // The same recorder live model that EnterCourse hands the course to, so the course it
            // sets reaches this page through CurrentCourseChanged.
            _model = TrainingManager.RecorderLive;
            Lives = new List<LiveViewModel>
                {
                   new RecorderLiveViewModel(_model.Screen),
                   new RecorderLiveViewModel(_model.Camera),
                   new RecorderLiveViewModel(_model.Terminal),
                };
            // Removed in DoDispose.
            _model.CurrentCourseChanged += OnCurrentCourseChanged;
            OpenRecorderFolder = new ButtonCommand(OnOpenRecorderFolder, "OpenFolder");
        }

        #endregion Constructors

        #region Methods

        private void OnCurrentCourseChanged(object sender, EventArgs e)
        {
            CurrentCourse = _model.CurrentCourse;
        }

        /// <summary>
        /// Ignores pushes when no course is current or the push is for another course.
        /// </summary>
        private void OnCourseDetailUpdated(object sender, CourseDetailUpdateArgs e)
        {
            var currentCourse = _model.CurrentCourse;
            if (currentCourse == null || currentCourse.Id != e.CourseId) return;
            var state = e.Items.FirstOrDefault(c => c.CourseDetailItemType == CourseDetailItemType.State);
            if (state != null)
            {
                var value = state.GetValue<CourseState>();
                if (value == CourseState.HasEnded)
                {
                    foreach (var item in Lives)
                    {
                        // Panel properties are bound to the UI, so each update is marshalled to
                        // the main dispatcher.
                        PlatformManager.MainDispatcher.Invoke(() =>
                        {
                            if (item is RecorderLiveViewModel live)
                            {
                                live.CourseStatueMessage = TranslateHelper.Translate("CourseHasEnded");
                                live.RecordStatusMessage = RecordState.VideoFinished.ToString();
                                live.IsFinished = true;
                            }
                        });
                    }
                }
            }

            // Runs for every push for the current course, whether or not it carries a state, and
            // stops each panel already finished, whether by this push or by its own stop command.
            foreach (var item in Lives)
            {
                if (item is RecorderLiveViewModel live)
                {
                    if (live.IsFinished)
                    {
                        live.CourseStatueMessage = TranslateHelper.Translate("CourseHasEnded");
                        live.RecordStatusMessage = RecordState.VideoFinished.ToString();
                        live.IsFinished = true;
                        live.IsLive = false;
                        live.Stop = true;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the account's Recorder folder if needed so Explorer always opens an existing
        /// path.
        /// </summary>
        private void OnOpenRecorderFolder(object e)
        {
            var recordFolder = Path.Combine(PlatformManager.AccountIdFolder, "Recorder");
            if (!Directory.Exists(recordFolder))
            {
                Directory.CreateDirectory(recordFolder);
            }
            System.Diagnostics.Process.Start("explorer.exe", recordFolder);
        }

        /// <summary>
        /// Clears the model's current course on a background thread before the base close logic
        /// runs; if clearing throws, the base close is skipped and the error is logged.
        /// </summary>
        protected override async void OnClosedRequest()
        {
            try
            {
                await Task.Run(() =>
                {
                    _model.CurrentCourse = null;
                });

                base.OnClosedRequest();
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("Student live page OnClosed error:{0}", e));
            }
        }

        protected override void DoDispose()
        {
            try
            {
                foreach (var live in Lives)
                {
                    live.Dispose();
                }
                _model.CurrentCourseChanged -= OnCurrentCourseChanged;
                _model.CurrentCourse = null;
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("RecordCoursePageViewModel DoDispose ex：{0}", e));
            }
        }

        /// <summary>
        /// Unsubscribes for the outgoing course so OnCourseDetailUpdated is never attached twice.
        /// </summary>
        protected override void OnCurrentCourseChanging()
        {
            if (CurrentCourse != null)
            {
                TrainingManager.CourseDetailUpdated -= OnCourseDetailUpdated;
            }
        }

        /// <summary>
        /// Subscribes for the new course and, on the UI thread, sets the title and resets each
        /// panel to 00:00:00, stopped, waiting and not finished.
        /// </summary>
        protected override void OnCurrentCourseChanged()
        {
            if (CurrentCourse != null)
            {
                TrainingManager.CourseDetailUpdated += OnCourseDetailUpdated;
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    Title = CurrentCourse.Name;
                    Lives.ForEach(x =>
                    {
                        if (x is RecorderLiveViewModel live)
                        {
                            live.VideoTime = "00:00:00";
                            live.Stop = true;
                            live.RecordStatusMessage = RecordState.Waiting.ToString();
                            live.IsFinished = false;
                        }
                    });
                });
            }
        }

        #endregion Methods
    }
}
