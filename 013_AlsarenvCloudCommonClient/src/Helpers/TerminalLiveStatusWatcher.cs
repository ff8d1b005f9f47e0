/*
 * Watches the frames of a remote terminal's live view and raises RefreshCaseHappened when a
 * refresh is called for. Start raises StartLiving, then a background task waits up to 15 s for the
 * first Watch call. With no frame it raises Fail if IsRefreshCase agrees; with a frame it starts a
 * once-a-second living loop and raises Success. Each Watch call refills a 15-tick counter that the
 * loop counts down, so 15 s without frames ends the loop. Stop, guarded by _stopLock, wakes both
 * waits so the run ends early.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Helpers
{
    /// <summary>
    /// Terminal watcher to help engineer open the remote terminal.
    /// Step 1. When the terminal open first time and can't open for 15 second, will trigger refresh.
    /// Step 2. During the termianl is living, if display no image more than 15s, will trigger the refresh.
    /// </summary>
    public class TerminalLiveStatusWatcher
    {
        public event EventHandler<RefreshStatus> RefreshCaseHappened;

        private const int TerminalReceiveTimeout = 15000;
        private const int LivingImageLoopCheck = 1000;

        private IMeetingLiveManager _meetingLiveManager;
        private IChatLiveManager _chatLiveManager;
        /// <summary>
        /// Seconds left without a frame while living: Watch sets it back to 15 and each 1 s loop
        /// tick subtracts one, so it reaches 0 after 15 quiet ticks.
        /// </summary>
        private int CheckCount = 15;
        /// <summary>
        /// Manual-reset, so a first frame signalled before the wait starts is not lost; Start
        /// resets it for each new run.
        /// </summary>
        private EventWaitHandle _checkFirstFrameEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
        private AutoResetEvent _checkImageWhileLivingEvent = new AutoResetEvent(false);
        private object _stopLock = new object();
        private bool _firstFrameArrived = false;
        private bool _stopped = false;
        /// <summary>
        /// Time of the last Fail, ImageTimeoutDuringLiving or TerminalRoomClosed that was actually
        /// raised; null until the first one.
        /// </summary>
        private DateTime? _lastRefreshTime;
        public bool IsNeedAutoRefresh { get; set; }

        public FeatureSource FeatureSource { get; }

        public TerminalLiveStatusWatcher(FeatureSource featureSource)
        {
            FeatureSource = featureSource;
        }

        /// <summary>
        /// Because this is async void, the caller gets control back at the first await, and
        /// exceptions from the task are logged here rather than passed on.
        /// </summary>
        public async void Start(bool isAutoRefresh = false)
        {
            try
            {
                if (_chatLiveManager == null)
                {
                    _chatLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();
                }
                if (_meetingLiveManager == null)
                {
                    _meetingLiveManager = AppManager.Instance.GetManager<IMeetingLiveManager>();
                }

                IsNeedAutoRefresh = isAutoRefresh;
                // Cleared before the wait, so a Watch call from an earlier run does not count as
                // this run's first frame.
                _firstFrameArrived = false;
                lock (_stopLock)
                {
                    _stopped = false;
                    _checkFirstFrameEvent.Reset();
                }
                Logger.WriteLineInfo($"Starting check 15s, for terminal first time open, feature is {FeatureSource}");
                await Task.Run(() =>
                {
                    RaiseRefreshCase(RefreshStatus.StartLiving);
                    _checkFirstFrameEvent.WaitOne(TerminalReceiveTimeout);
                    if (!_firstFrameArrived)
                    {
                        // A Stop also ends the wait with no frame; Fail is raised only when the
                        // watcher was not stopped and IsRefreshCase agrees.
                        lock (_stopLock)
                        {
                            if (_stopped)
                            {
                                return;
                            }
                        }
                        if (IsRefreshCase())
                        {
                            Logger.WriteLineInfo("Retry terminal case happened due to 15 second timeout for openning terminal at the first time.");
                            RaiseRefreshCase(RefreshStatus.Fail);
                        }
                    }
                    else
                    {
                        lock (_stopLock)
                        {
                            if (_stopped)
                            {
                                return;
                            }
                        }
                        // Returns as soon as the loop task is started, so Success is raised right
                        // away rather than when the loop ends.
                        WatchTheTerminalImageWhileLiving();
                        RaiseRefreshCase(RefreshStatus.Success);
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"StartTimeoutCheck ex:{ex}");
            }
        }

        public void Watch()
        {
            // Only the first call in a run signals the waiting Start task; later calls only refill
            // the counter.
            if (!_firstFrameArrived)
            {
                _firstFrameArrived = true;
                _checkFirstFrameEvent.Set();
            }
            CheckCount = 15;
        }

        public void Stop()
        {
            Logger.WriteLineInfo($"Live image watcher stopped with feature source {FeatureSource}");
            lock (_stopLock)
            {
                // Repeated Stop calls do nothing more; setting both events wakes the first-frame
                // wait and the living loop at once.
                if (!_stopped)
                {
                    _stopped = true;
                    _checkFirstFrameEvent.Set();
                    _checkImageWhileLivingEvent.Set();
                }
            }
        }

        private async void WatchTheTerminalImageWhileLiving()
        {
            _checkImageWhileLivingEvent.Reset();
            await Task.Run(() =>
            {
                Logger.WriteLineInfo("Begin to trace Living image");
                while (!_checkImageWhileLivingEvent.WaitOne(LivingImageLoopCheck))
                {
                    lock (_stopLock)
                    {
                        if (_stopped)
                        {
                            break;
                        }
                    }
                    CheckCount--;
                    // At zero the loop ends either way, but a status is raised only when
                    // IsRefreshCase agrees.
                    if (CheckCount == 0 && IsRefreshCase())
                    {
                        Logger.WriteLineInfo("Retry terminal case happened when living, no new frame coming for 15 seconds ");
                        // RetryDye is raised when Start was called with auto-refresh, otherwise
                        // ImageTimeoutDuringLiving; only the latter falls under the 15 s throttle
                        // in RaiseRefreshCase.
                        var refreshStatus = IsNeedAutoRefresh ? RefreshStatus.RetryDye : RefreshStatus.ImageTimeoutDuringLiving;
                        RaiseRefreshCase(refreshStatus);
                        break;
                    }
                    if (CheckCount == 0)
                    {
                        break;
                    }
                }
            });
        }

        /// <summary>
        /// A refresh is called for in every case except a chat watcher while the client is
        /// disconnected. In that case it is called for only if a meeting or chat is on and its live
        /// state is neither LivingStarted nor LivingRequested. For example, a chat source that is
        /// disconnected and chatting in state LivingStarted, with no meeting, gives false.
        /// </summary>
        private bool IsRefreshCase()
        {
            var client = AppManager.Instance.GetManager<IvCloudClientManager>();
            var chatStates = _chatLiveManager.GetCurrentLiveStatus();
            var meetingStates = _meetingLiveManager.GetCurrentLiveStatus();
            bool isRefreshCase = true;
            if (FeatureSource == FeatureSource.Chat && !client.IsConnected)
            {
                isRefreshCase = (_meetingLiveManager.IsMeeting && meetingStates != LiveStates.LivingStarted && meetingStates != LiveStates.LivingRequested)
                    || (_chatLiveManager.IsChatting && chatStates != LiveStates.LivingStarted && chatStates != LiveStates.LivingRequested);
            }
            if (!isRefreshCase)
            {
                Logger.WriteLineInfo("Refresh case not happen, since following status,"
                        + $" client is connected: {client.IsConnected}, chat live states {chatStates}");
            }
            return isRefreshCase;
        }

        /// <summary>
        /// Stops both waits first, then reports the closed room; this status is subject to the 15 s
        /// throttle.
        /// </summary>
        public void OnServerTerminalRoomDissmissed()
        {
            Stop();
            RaiseRefreshCase(RefreshStatus.TerminalRoomClosed);
        }

        private void RaiseRefreshCase(RefreshStatus refreshStatus)
        {
            switch (refreshStatus)
            {
                case RefreshStatus.Fail:
                case RefreshStatus.ImageTimeoutDuringLiving:
                case RefreshStatus.TerminalRoomClosed:
                    {
                        // Throttle: any of these three statuses within 15 s of the last one raised
                        // is logged and dropped, with no event. For example, a Fail at 0 s is
                        // raised, a timeout at 10 s is dropped, and one at 20 s is raised.
                        if (_lastRefreshTime.HasValue)
                        {
                            var now = DateTime.Now;
                            if ((now - _lastRefreshTime.Value).TotalSeconds < 15)
                            {
                                Logger.WriteLineInfo("Refresh terminal live attempt is blocked since less than 15s compared to last refresh time.");
                                return;
                            }
                        }
                        _lastRefreshTime = DateTime.Now;
                    }
                    break;
            }
            // On a cart system with an RTMP app present, Fail and the living timeout also show a
            // hint message before the event.
            if (AppManager.Instance.GetManager<IClientConfigurationManager>().IsCartSystemVersion && AppManager.Instance.GetManager<IRealTimeVideoManager>().IsExistRtmpApp())
            {
                if (refreshStatus == RefreshStatus.ImageTimeoutDuringLiving || refreshStatus == RefreshStatus.Fail)
                {
                    AppManager.Instance.GetManager<IUIManager>().ShowHintMessage(TranslateHelper.Translate("SP60LiveErrorTemporaryTip"));
                }
            }
            RefreshCaseHappened?.Invoke(this, refreshStatus);
        }
    }
}
