/*
 * Shows the recording state and elapsed time for one live stream. It follows the stream's video
 * status: Connected sets a flag; StopBuffering while connected starts the recording display and a
 * one-second timer loop; NoMediaDataReceived while running stops it and clears the flag. The Stop
 * flag ends the timer loop. The stop command asks for confirmation, then marks the panel finished
 * and the stream not live; a finished panel is not restarted by new data nor reset when the live
 * stops.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Common.Client.Managers.Community;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    internal class RecorderLiveViewModel : LiveViewModel
    {
        #region Fields

        private readonly IPlatformManager _platformManager;
        private string _courseStatueMessage;
        private string _recordStatusMessage;
        private string _videoTime;
        private bool _isFinished;
        private bool _stop;
        private readonly LiveBase _live;
        /// <summary>
        /// Used only as a one-second wait in the timer loop; the shown code never signals it, so
        /// each wait lasts the full second.
        /// </summary>
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);
        /// <summary>
        /// True from Connected until NoMediaDataReceived; StopBuffering starts the display only
        /// while it is true.
        /// </summary>
        private bool _connected;

        #endregion Fields

        #region Constructors

        public RecorderLiveViewModel(LiveBase live) : base(live)
        {
            _live = live;
            _live.VideoStatusChanged += OnVideoStatusChanged;
            _live.AfterLiveStopped += OnLiveStopped;
            StopCommand = new ButtonCommand(OnStopCommand, "StopRecord");
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            CourseStatueMessage = live.Discription;
        }

        #endregion Constructors

        #region Properties

        public ICommand StopCommand { get; }

        public bool Stop
        {
            get => _stop;
            set
            {
                if (_stop == value) return;
                _stop = value;
                OnPropertyChanged(() => Stop);
            }
        }

        public string VideoTime
        {
            get => _videoTime;
            set
            {
                if (_videoTime == value) return;
                _videoTime = value;
                OnPropertyChanged(() => VideoTime);
            }
        }

        public string CourseStatueMessage
        {
            get => _courseStatueMessage;
            set
            {
                if (_courseStatueMessage == value) return;
                _courseStatueMessage = value;
                OnPropertyChanged(() => CourseStatueMessage);
            }
        }

        public string RecordStatusMessage
        {
            get => _recordStatusMessage;
            set
            {
                if (_recordStatusMessage == value) return;
                _recordStatusMessage = value;
                OnPropertyChanged(() => RecordStatusMessage);
            }
        }

        public bool IsFinished
        {
            get => _isFinished;
            set
            {
                if (_isFinished == value) return;
                _isFinished = value;
                OnPropertyChanged(() => IsFinished);
            }
        }

        #endregion Properties

        #region Methods
        /// <summary>
        /// When the stream stops, an unfinished panel is reset to its description, waiting and
        /// 00:00:00 on the UI thread; a finished panel keeps its final text.
        /// </summary>
        private void OnLiveStopped(object sender, EventArgs e)
        {
            if (!IsFinished)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    Stop = true;
                    CourseStatueMessage = _live.Discription;
                    RecordStatusMessage = RecordState.Waiting.ToString();
                    VideoTime = "00:00:00";
                });
            }
        }

        private void OnVideoStatusChanged(object sender, LiveStatusData liveStatus)
        {
            switch (liveStatus.Status)
            {
                case LiveStatus.StopBuffering:
                    {
                        if (_connected)
                        {
                            OnDataReceived();
                        }
                        break;
                    }
                case LiveStatus.NoMediaDataReceived:
                    // A no-data report while already stopped changes nothing and leaves the
                    // connected flag set.
                    if (!Stop)
                    {
                        OnNoDataReceived();
                        _connected = false;
                    }
                    break;
                case LiveStatus.Connected:
                    _connected = true;
                    break;
            }
        }

        private void OnNoDataReceived()
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                Stop = true;
                RecordStatusMessage = RecordState.Waiting.ToString();
            });
        }

        /// <summary>
        /// Starts only from stopped and not finished, so a repeated StopBuffering while recording
        /// does not start a second timer. Setting Stop to false before the task starts keeps the
        /// loop from exiting at once.
        /// </summary>
        private void OnDataReceived()
        {
            if (Stop && !IsFinished)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    Stop = false;
                    RecordStatusMessage = RecordState.VideoRecording.ToString();
                });
                Task.Run(() =>
                {
                    var time = 0;
                    // Reads the field each pass, so setting Stop true ends the loop within about
                    // one second; the count restarts at zero on the next start.
                    while (!_stop)
                    {
                        // Seconds split into hours, minutes and seconds: 3725 gives hh 1, mm (3725
                        // - 3600) / 60 = 2, ss 3725 - 3600 - 120 = 5, shown as 01:02:05.
                        var hh = time / 3600;
                        var mm = (time - 3600 * hh) / 60;
                        var ss = (time - 3600 * hh - mm * 60);
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            VideoTime = hh.ToString("00") + ":" + mm.ToString("00") + ":" + ss.ToString("00");
                        });
                        _waitEvent.WaitOne(TimeSpan.FromSeconds(1));
                        time++;
                    }
                });
            }
        }

        /// <summary>
        /// Needs a Yes in the confirmation box, shown over the cached recorder page; on No nothing
        /// changes.
        /// </summary>
        private async void OnStopCommand(object e)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();

            var result = await uiManager.ShowMessageBoxAsync("Prompt", "StopRecorder", MessageBoxButtonEnum.YesNo, uiManager.GetCachedPage(typeof(IRecordCoursePageViewModel)));
            if (result == MessageBoxResult.Yes)
            {
                Stop = true;
                CourseStatueMessage = TranslateHelper.Translate(RecordState.VideoFinished.ToString());
                RecordStatusMessage = RecordState.VideoFinished.ToString();
                IsFinished = true;
                // Marks the stream not live; IsFinished set above keeps later StopBuffering and
                // AfterLiveStopped events from changing this panel.
                _live.IsLive = false;
            }
        }

        #endregion Methods
    }
}
