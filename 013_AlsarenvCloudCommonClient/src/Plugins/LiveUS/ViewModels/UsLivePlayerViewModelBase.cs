/*
 * Base view model for one ultrasonic terminal's live stream. Setting IsLive to true subscribes to
 * the player's frame, video-status and refresh events, and setting it back to false unsubscribes
 * them. Frames are passed straight on through TerminalFrameDataReceived, and video status is
 * copied into TerminalVideoStatus on the main dispatcher. Refresh events decide whether the
 * refresh button shows or an automatic refresh is requested from the live manager. RefreshCommand
 * asks for a manual refresh, after which subclasses that set IsOnlyRetryOnce ignore further
 * refresh events.
 */
using System;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels
{
    public abstract class UsLivePlayerViewModelBase : ViewModel
    {
        #region Fields

        private bool _isLive;
        private LiveStatus _terminalVideoStatus;
        private LiveStatus _cameraVideoStatus;

        private string _positionOnCollection;
        private bool _isTerminalRefreshVisible;
        protected readonly IPlatformManager PlatformManager;
        protected readonly IvCloudClientManager VCloudClientManager;

        #endregion

        #region Constructors

        public UsLivePlayerViewModelBase(IUsLivePlayer player)
        {
            LivePlayer = player;
            RefreshCommand = new ButtonCommand(OnRetry);
            // Description tolerates a null player or terminal, but Terminal and the live
            // subscriptions dereference LivePlayer directly.
            Description = player?.Terminal?.Description;
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            VCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
        }
        #endregion

        #region Properties

        public bool IsLive
        {
            get => _isLive;
            // OnLiveChanging runs while the old value is still stored and OnLiveChanged after the
            // new one, so each handler pair sees the right state. Going from false to true,
            // Changing does nothing and Changed subscribes; going from true to false, Changing
            // unsubscribes and Changed does nothing.
            set
            {
                if (_isLive != value)
                {
                    OnLiveChanging();
                    _isLive = value;
                    OnPropertyChanged(() => IsLive);
                    OnLiveChanged();
                }
            }
        }

        public string PositionOnCollection
        {
            get => _positionOnCollection;
            // Notifies on every assignment, even when the value is unchanged.
            set
            {
                _positionOnCollection = value;
                OnPropertyChanged(() => PositionOnCollection);
            }
        }
        public event EventHandler<VideoFrameData> TerminalFrameDataReceived;

        public LiveStatus TerminalVideoStatus
        {
            get => _terminalVideoStatus;
            set
            {
                if (_terminalVideoStatus != value)
                {
                    _terminalVideoStatus = value;
                    OnPropertyChanged(() => TerminalVideoStatus);
                }
            }
        }

        public LiveStatus CameraVideoStatus
        {
            get => _cameraVideoStatus;
            set
            {
                if (_cameraVideoStatus != value)
                {
                    _cameraVideoStatus = value;
                    OnPropertyChanged(() => CameraVideoStatus);
                }
            }
        }

        public IUsLivePlayer LivePlayer { get; }

        public ButtonCommand RefreshCommand { get; }

        /// <summary>
        /// Set by OnRetry and not cleared anywhere in this class, so once it is true and
        /// IsOnlyRetryOnce holds, every later refresh event is ignored.
        /// </summary>
        private bool IsManuallyRetried;

        /// <summary>
        /// 在retry后只允许尝试一次，如果失败则显示截图
        /// </summary>
        protected virtual bool IsOnlyRetryOnce { get; } = false;

        public bool IsTerminalRefreshVisible
        {
            get => _isTerminalRefreshVisible;
            set
            {
                if (_isTerminalRefreshVisible != value)
                {
                    _isTerminalRefreshVisible = value;
                    OnPropertyChanged(() => IsTerminalRefreshVisible);
                }
            }
        }
        /// <summary>
        /// Gets the terminal.
        /// </summary>
        /// <value>The terminal.</value>
        /// <returns>The terminal.</returns>
        public TerminalInfo Terminal => LivePlayer.Terminal;

        /// <summary>
        /// Hides the refresh button before the request and passes true for a manual refresh, unlike
        /// the automatic refresh in OnRefreshCaseHappened, which passes false.
        /// </summary>
        private void OnRetry(object obj)
        {
            IsTerminalRefreshVisible = false;

            AppManager.Instance.GetManager<ILiveUSManager>()
                .UltrasonicMachineLive.RefreshTerminal(LivePlayer.Terminal, true);
            IsManuallyRetried = true;
        }

        /// <summary>
        /// The outcome depends on the status. ImageTimeoutDuringLiving triggers an automatic
        /// refresh and leaves the button alone. TerminalIsOffline shows a hint and then falls
        /// through to show the button. StartLiving changes nothing, and Success hides the button.
        /// Any other status shows it.
        /// </summary>
        private void OnRefreshCaseHappened(object sender, RefreshStatus e)
        {
            if (IsManuallyRetried && IsOnlyRetryOnce)
            {
                Logger.WriteLineInfo("Do not refresh, waiting to switch into screen shot mode");
                return;
            }

            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            var liveManager = AppManager.Instance.GetManager<ILiveUSManager>();
            if (e == RefreshStatus.ImageTimeoutDuringLiving)
            {
                liveManager.UltrasonicMachineLive.RefreshTerminal(LivePlayer?.Terminal, false);
                return;
            }
            if (e == RefreshStatus.TerminalIsOffline)
            {
                uiManager.ShowHintMessage("TerminalOffLine");
            }
            if (e == RefreshStatus.StartLiving)
            {
                return;
            }

            if (e == RefreshStatus.Success)
            {
                IsTerminalRefreshVisible = false;
                return;
            }

            IsTerminalRefreshVisible = true;
        }

        private void OnTerminalFrameDataReceived(object sender, VideoFrameData e)
        {
            // Forwards the player's original sender unchanged to this view model's subscribers.
            TerminalFrameDataReceived?.Invoke(sender, e);
        }
        private void OnTerminalVideoStatusChanged(object sender, LiveStatusData e)
        {
            // Sets the status through the main dispatcher, so the property change is raised there
            // rather than on the thread that fired the event.
            PlatformManager.MainDispatcher.Invoke(() => TerminalVideoStatus = e.Status);
        }
        #endregion
        protected virtual void OnLiveChanged()
        {
            if (_isLive)
            {
                LivePlayer.TerminalFrameDataReceived += OnTerminalFrameDataReceived;
                LivePlayer.TerminalVideoStatusChanged += OnTerminalVideoStatusChanged;
                LivePlayer.RefreshCaseHappend += OnRefreshCaseHappened;
            }
        }
        protected virtual void OnLiveChanging()
        {
            if (_isLive)
            {
                LivePlayer.TerminalFrameDataReceived -= OnTerminalFrameDataReceived;
                LivePlayer.TerminalVideoStatusChanged -= OnTerminalVideoStatusChanged;
                LivePlayer.RefreshCaseHappend -= OnRefreshCaseHappened;
            }
        }
    }
}
