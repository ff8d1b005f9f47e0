using System;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Community;

namespace Alsaren.vCloud.Common.Client.Managers.Remedical
{
        public class RealTimeStatusWatcher
        {
            #if DEBUG
            private const int TerminalReceiveTimeout = 15000;
            private const int LivingImageLoopCheck = 1000;
            #else
            private const int TerminalReceiveTimeout = 15000;
            private const int LivingImageLoopCheck = 1000;
            #endif

            #region Filed
            private readonly AutoResetEvent _checkImageWhileLivingEvent = new AutoResetEvent(false);
            private int CheckCount = 10;
            private int retryCount = 1;
            private bool _stopped;
            private readonly EventWaitHandle _checkFirstFrameEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
            private readonly object _stopLock = new object();
            private bool _firstFrameArrived = false;
            private bool _autoRetry;
            #endregion
           
            #region Event
            public event EventHandler<RefreshStatus> RefreshCaseHappened;
            #endregion

            #region Private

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
                        if (CheckCount == 0)
                        {
                            Logger.WriteLineInfo("Retry terminal case happened when living, no new frame coming for 5 seconds ");
                            RefreshCaseHappened?.Invoke(this, RefreshStatus.ImageTimeoutDuringLiving);
                            break;
                        }
                        else if (CheckCount == 2)
                        {
                            Logger.WriteLineInfo("Retry terminal case happened when living, no new frame coming for 2 seconds ");
                            RefreshCaseHappened?.Invoke(this, RefreshStatus.WaitingToLoad);
                        }
                }
                });
            }

            #endregion

            #region Public 
     
            public void Watch()
            {
                if (!_firstFrameArrived)
                {
                    _firstFrameArrived = true;
                    _checkFirstFrameEvent.Set();
                }
                CheckCount = 5;
            }

            public void OnServerTerminalRoomDissmissed()
            {
                Stop();
                RefreshCaseHappened?.Invoke(this, RefreshStatus.TerminalRoomClosed);
            }

            public void SetAutoRetry(bool isRetry)
            {
                _autoRetry = isRetry;
            }

            public async void Start(bool isAutoRefresh = false)
            {

                try
                {
                    _firstFrameArrived = false;

                    lock (_stopLock)
                    {
                        _stopped = false;
                        _checkFirstFrameEvent.Reset();
                    }
                    Logger.WriteLineInfo($"Starting check 15s, for terminal first time open, feature is {111}");

                    await Task.Run(() =>
                    {
                        RefreshCaseHappened?.Invoke(this, RefreshStatus.StartLiving);

                        _checkFirstFrameEvent.WaitOne(TerminalReceiveTimeout);
                        if (!_firstFrameArrived && !_stopped)
                        { 
                            retryCount = 1;
                            RefreshCaseHappened?.Invoke(this, RefreshStatus.Fail); 
                            return;
                        }

                        lock (_stopLock)
                        {
                            if (_stopped)
                            {
                                return;
                            }
                        }
                        CheckCount = 5;
                        WatchTheTerminalImageWhileLiving();
                        RefreshCaseHappened?.Invoke(this, RefreshStatus.Success);
                    });
                }
                catch (Exception ex)
                {
                    Logger.WriteLineInfo($"StartTimeoutCheck ex:{ex}");
                }
            }

            public void Stop()
            {
                Logger.WriteLineInfo($"Live image watcher stopped with feature source {111}");
                lock (_stopLock)
                {
                    if (_stopped == false)
                    {
                        _stopped = true;
                        _checkFirstFrameEvent.Set();
                        _checkImageWhileLivingEvent.Set();
                    }
                }
            }
        }
        #endregion

    
}
