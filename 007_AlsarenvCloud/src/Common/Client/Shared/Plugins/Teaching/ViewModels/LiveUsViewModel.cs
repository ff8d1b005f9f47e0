/*
 * Plays the live stream of the terminal chosen on the course page. ChangTerminal closes the
 * current player, asks the teaching manager to switch terminals and then waits on a background
 * task for up to 15 seconds for the live manager to report a terminal-channel URL.
 * OnLiveUrlActived signals that wait, stores the URL and makes the pane visible. A version counter
 * ensures that when changes overlap, only the most recent wait can mark the video as failed.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    class LiveUsViewModel : LiveVideoViewModelBase
    {
        #region Fields

        private readonly ITeachingManager _teachingManager;
        private readonly ILiveUSManager _liveUsManager;
        private readonly IPlatformManager _platformManager;
        private TerminalViewModel _currentTerminal;
        /// <summary>
        /// Auto-reset, so a single Set releases at most one waiting ChangTerminal task.
        /// </summary>
        private readonly AutoResetEvent _waitLive = new AutoResetEvent(false);
        /// <summary>
        /// Incremented on each terminal change so only the latest wait reports a timeout.
        /// </summary>
        private int _changeVersion;
        #endregion

        #region Ctro

        public LiveUsViewModel()
        {
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            _liveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _liveUsManager.LiveUrlActived += OnLiveUrlActived;
        }

        protected override void DoDispose()
        {
            _liveUsManager.LiveUrlActived -= OnLiveUrlActived;
            base.DoDispose();
        }

        #endregion

        #region Private Method

        /// <summary>
        /// 实时直播激活播放地址
        /// </summary>
        private void OnLiveUrlActived(object sender, System.Collections.Generic.IEnumerable<UrlNotification> e)
        {
                // Only a terminal-channel entry is acted on; desk or other notifications in the
                // same batch are ignored.
                var url = e.FirstOrDefault(c => c.Description == ChannelDescription.TerminalChannel);
                if (url != null)
                {
                    // Signals before LiveUrl is set, so a waiting ChangTerminal stops waiting and
                    // does not report a timeout.
                    _waitLive.Set();
                    Logger.WriteLineInfo($"US training terminal[{url.Id}] url[{url.LiveUrl}] arrived, status[{url.OpenStatus}]");

                LiveUrl = url.LiveUrl;
                if (!IsVisible)
                {
                    // IsVisible is set on the main dispatcher because this handler can be raised
                    // from a non-UI thread.
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        IsVisible = true;
                    });
                }
            }
        }

        #endregion

        #region Public Override Method

        public override void RetryPlay()
        {
            // Replays the last chosen terminal; before any terminal has been chosen this returns
            // at the null check.
            ChangTerminal(_currentTerminal);
        }

        #endregion

        #region Public Methods

        public async void ChangTerminal(TerminalViewModel terminal)
        {
            try
            {
                if (terminal == null) return;
                // Each call takes a new version number; e.g. calls tagged 1 and 2 overlap, and
                // only the wait tagged 2 may set Fail.
                var version = Interlocked.Increment(ref _changeVersion);
                // Clears any signal left from an earlier URL so this wait only ends on a fresh
                // notification.
                _waitLive.Reset();
                CloseVideoPlayer();
                _currentTerminal = terminal;
                VideoStatus = ActivatorStatus.Loading;
                var success=await _teachingManager.ChangeTerminalAsync(terminal.Id);
                // A failed switch sets Fail right away, but the wait below still runs, so a late
                // URL can still arrive.
                if (!success)
                {
                    Logger.WriteLineWarn($"Play terminal Id in teaching view: {terminal.Id} is failed");
                    VideoStatus = ActivatorStatus.Fail;
                }
                await Task.Run(() =>
                {
                    if (_waitLive != null)
                    {
                        // Blocks a pool thread, not the UI, for at most 15000 ms.
                        var result = _waitLive.WaitOne(15000);
                        if (version != Volatile.Read(ref _changeVersion))
                        {
                            // A newer change is waiting; hand the signal on to it.
                            if (result) _waitLive.Set();
                            return;
                        }
                        // Only the latest change reaches this point, so a timeout here belongs to
                        // the terminal being shown.
                        if (!result)
                        {
                            Logger.WriteLineInfo($"US course ChangeTerminalAsync timeout, terminal id[{terminal?.Id}]");
                            VideoStatus = ActivatorStatus.Fail;
                        }
                    }
                });
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"US course ChangTerminal ex:{e}");
            }

        }
        #endregion
    }
}
