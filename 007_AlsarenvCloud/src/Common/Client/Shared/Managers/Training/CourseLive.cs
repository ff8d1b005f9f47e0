/*
 * Course-specific live channels. CoursePushLive pushes a stream and tells the training manager's
 * teacher live whenever its live state changes. RecordLive plays a stream while recording it into
 * a per-account "Recorder" folder. RecordTerminalPlayLive, the terminal variant, can crop merged
 * frames down to the terminal image. RecorderLive and StudentLive fill their screen, camera and
 * terminal channels from the current course before the base class handles URLs, and StudentLive
 * also stops and disposes those channels when the course changes.
 */
using System;
using System.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Event;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Protocol.Messages.Client.Training;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Training
{
    public class CoursePushLive : PushLive
    {
        /// <summary>
        /// Async void, so the caller neither waits for nor sees the result. Any failure of the
        /// awaited call is caught and logged here.
        /// </summary>
        protected async void NotifyLiveActive()
        {
            try
            {
                var trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
                await trainingManager.TeacherLive.ChangeCourseLiveActiveAsync(this);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"NotifyLiveActive {e}");
            }
        }
        protected override void OnIsLiveChanged()
        {
            try
            {
                // The base runs first, so the pusher is already started (when going live) before
                // the teacher live is notified.
                base.OnIsLiveChanged();
                NotifyLiveActive();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Start live {LiveUrl} error:{ex}");
            }
        }
    }

    public class RecordLive:CoursePlayLive
    {
        private readonly string _recordFolderPath;
        /// <summary>
        /// Passed as the size limit to SetRecordParameter, and equals 819200.
        /// </summary>
        private readonly int _maxSize;

        public string FilenamePrefix { get; set; }
        public RecordLive()
        {
            this._maxSize = 800 * 1024;
            // The folder lives under the account folder and is created once when the instance is
            // built.
            _recordFolderPath = Path.Combine(PlatformManager.AccountIdFolder, "Recorder");
            if (!Directory.Exists(_recordFolderPath))
            {
                Directory.CreateDirectory(_recordFolderPath);
            }
        }

        protected override void SetPlayerParameters()
        {
            // Replaces the base behaviour without calling it. Recording settings are applied only
            // while live, which is the state PlayLive is in when it calls this method.
            if (IsLive)
            {
                Player?.SetRecordParameter(_recordFolderPath, _maxSize, this.FilenamePrefix, true);
            }
        }
    }

    /// <summary>
    /// 终端录制
    /// </summary>
    public class RecordTerminalPlayLive : RecordLive
    {
        /// <summary>
        /// A single buffer reused across frames; SplitImageData fills it by reference on each call.
        /// </summary>
        LiveDataBytes _liveDataBytes = new LiveDataBytes();

        public TerminalInfo TerminalInfo { get; set; }

        protected override void OnPreviewImageReceived(object sender, Push.Configuration.VideoFrameData e)
        {
            try
            {
                // The property is read once so that every check and size below uses the same
                // TerminalInfo instance.
                var terminalInfo = TerminalInfo;
                // A frame is cropped only for a terminal-live source whose info marks a merged
                // channel with both terminal and camera live enabled. The terminal part, sized
                // TerminalWidth by TerminalHeight, is forwarded with the original ImageData. Any
                // other frame is passed through unchanged.
                if (LiveDataSourceType == LiveDataSourceType.TerminalLive && terminalInfo != null && terminalInfo.IsMergeChannel && terminalInfo.TerminalLiveEnabled && terminalInfo.CameraLiveEnabled)
                {
                    int width = terminalInfo.TerminalWidth;
                    int height = terminalInfo.TerminalHeight;
                    PlatformManager.ImageHelper.SplitImageData(ref _liveDataBytes, e, width, height, 0, 0, false);
                    var data = _liveDataBytes.TerminalData;
                    base.OnPreviewImageReceived(sender, new Push.Configuration.VideoFrameData(width, height, data, null) { ImageData = e.ImageData });
                }
                else
                {
                    base.OnPreviewImageReceived(sender, e);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"RecordLive OnPreviewImageReceived ex：{ex}");
            }
        }
    }

    public class RecorderLive : TrainingLiveBase<RecordLive>
    {
        public RecorderLive(ITraining training) : base(training)
        {
            // The terminal channel must be a RecordTerminalPlayLive, because ChangeUrls casts it
            // to that type to set TerminalInfo.
            Terminal = new RecordTerminalPlayLive();
            // Each channel gets its own prefix, so its recordings can be told apart in the shared
            // Recorder folder.
            Screen.FilenamePrefix = "Recorder_Screen";
            Camera.FilenamePrefix = "Recorder_Camera";
            Terminal.FilenamePrefix = "Recorder_US";
            Screen.Discription = TranslateHelper.Translate("NotOpenScreen");
            Camera.Discription = TranslateHelper.Translate("NotOpenCamera");
            Terminal.Discription = TranslateHelper.Translate("NotOpenTerminal");
        }
        protected override void ChangeUrls()
        {
            // With no current course, only the base URL handling runs. Otherwise the enabled flags
            // follow the course's channel activity, and the terminal id, source type and info are
            // copied before the base runs.
            if (CurrentCourse != null)
            {
                Screen.IsEnabled = CurrentCourse.ScreenChannel.IsActive;
                Camera.IsEnabled = CurrentCourse.CameraChannel.IsActive;
                Terminal.IsEnabled = CurrentCourse.TerminalChannel.IsActive;
                Terminal.TerminalId = CurrentCourse.TerminalId;
                Terminal.LiveDataSourceType = CurrentCourse.LiveDataSourceType;
                ((RecordTerminalPlayLive)Terminal).TerminalInfo = CurrentCourse.TerminalInfo;
            }
            base.ChangeUrls();
        }
    }

    public class StudentLive : TrainingLiveBase<CoursePlayLive>
    {
        public StudentLive(ITraining training) : base(training)
        {
            // The terminal channel must be a CourseTerminalPlayLive for the cast in ChangeUrls.
            Terminal = new CourseTerminalPlayLive();
        }

        private CoursePlayLive _selectedLive;

        public CoursePlayLive SelectedLive
        {
            get { return _selectedLive; }
            set
            {
                if (_selectedLive!=value)
                {
                    _selectedLive = value;
                }
            }
        }

        protected override void OnCurrentCourseChanging()
        {
            // Runs only when a course was already set. Clearing IsLive first lets PlayLive
            // unsubscribe from and stop each player before Dispose releases it, and the selected
            // channel is then cleared.
            if (CurrentCourse != null)
            {
                Screen.IsLive = false;
                Camera.IsLive = false;
                Terminal.IsLive = false;
                Screen.Dispose();
                Camera.Dispose();
                Terminal.Dispose();
                if (_selectedLive != null)
                {
                    _selectedLive = null;
                }
            }
        }

        protected override void ChangeUrls()
        {
            // Same channel setup as RecorderLive, but it casts the terminal to
            // CourseTerminalPlayLive.
            if (CurrentCourse != null)
            {
                Screen.IsEnabled = CurrentCourse.ScreenChannel.IsActive;
                Camera.IsEnabled = CurrentCourse.CameraChannel.IsActive;
                Terminal.IsEnabled = CurrentCourse.TerminalChannel.IsActive;
                Terminal.TerminalId = CurrentCourse.TerminalId;
                Terminal.LiveDataSourceType = CurrentCourse.LiveDataSourceType;
                ((CourseTerminalPlayLive)Terminal).TerminalInfo = CurrentCourse.TerminalInfo;
            }
            base.ChangeUrls();
        }
    }
}
