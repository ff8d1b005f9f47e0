/*
 * Plays one live video stream through a player from the platform's live play manager and turns the
 * player's status reports into ActivatorStatus values that listeners get through
 * VideoStatusChanged. Setting LiveUrl drives playback: a non-empty URL closes any current player
 * and starts a new one, and an empty URL closes it, but only when the login source is a personal
 * computer. Decoded frames go from the player to whichever single callback was registered last. A
 * screen status manager, subscribed in the constructor and released in DoDispose, flips full
 * screen state, and two commands rotate the screen and collapse the panel.
 */
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Protocol.Infrastructures;
using System;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// Base for live course video screens: owns one player at a time, maps its status to
    /// VideoStatus, forwards frames to one registered callback and tracks full screen and collapsed
    /// panel state.
    /// </summary>
    // Its members are those of 007S's older ILiveVideoViewModel (ActivatorStatus); 013's interface is LiveStatus-based
    // and nothing takes this class as that interface, so the class does not declare it.
    public abstract class LiveVideoViewModelBase : ViewModel
    {
        #region Fields

        /// <summary>
        /// The only live player; ClosePlayer detaches its handlers and nulls it, and PlayVideo
        /// replaces it.
        /// </summary>
        private ILiveVideoPlayer _player;
        private string _liveUrl;
        private ActivatorStatus _videoStatus;
        private bool _isBusy;
        private bool _isFullScreen;
        private bool _isCollapse;
        private ChannelDescription _channelDescription;
        private string _errorText;
        private Action<VideoFrameData> _videoDataReceiveCallback;
        private readonly IScreenStatusManager _screenStatusManager;
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// Counts automatic replays after a lost or timed-out connection; kept between players so a
        /// replay's own failure is not retried again.
        /// </summary>
        private int _playerRetryCount;
        #endregion

        #region Events

        /// <summary>
        /// Raised on every assignment to VideoStatus, including one that repeats the current value.
        /// </summary>
        public event EventHandler<ActivatorStatus> VideoStatusChanged;

        #endregion

        #region Properties

        private bool _isShowRetryButton;
        public bool IsShowRetryButton
        {
            get => _isShowRetryButton;
            set
            {
                if (_isShowRetryButton == value)
                    return;
                _isShowRetryButton = value;
                OnPropertyChanged(nameof(IsShowRetryButton));
            }
        }

        /// <summary>
        /// Raises VideoStatusChanged instead of PropertyChanged, so bindings on this property are
        /// not told of changes.
        /// </summary>
        public ActivatorStatus VideoStatus
        {
            get => _videoStatus;
            set
            {
                _videoStatus = value;
                VideoStatusChanged?.Invoke(this, value);
            }
        }

        public string LiveUrl
        {
            get => _liveUrl;
            set
            {
                if (_liveUrl != value)
                {
                    // Runs before _liveUrl is stored, so the hook gets the new URL while LiveUrl
                    // still returns the old one.
                    OnLiveUrlChanging(value);
                    _liveUrl = value;
                    OnPropertyChanged(() => LiveUrl);
                }
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    OnPropertyChanged(() => IsBusy);
                }
            }
        }

        public bool IsFullScreen
        {
            get => _isFullScreen;
            set
            {
                if (_isFullScreen != value)
                {
                    _isFullScreen = value;
                    OnPropertyChanged(() => IsFullScreen);
                }
            }
        }

        public ICommand HideOrShowCommand { get; }

        public bool IsCollapse
        {
            get => _isCollapse;
            set
            {
                if (_isCollapse != value)
                {
                    _isCollapse = value;
                    OnPropertyChanged(() => IsCollapse);
                }
            }
        }

        public ChannelDescription ChannelDescription
        {
            get => _channelDescription;
            set
            {
                if (_channelDescription != value)
                {
                    _channelDescription = value;
                    OnPropertyChanged(() => ChannelDescription);
                }
            }
        }

        public string ErrorText
        {
            get => _errorText;
            set
            {
                if (_errorText != value)
                {
                    _errorText = value;
                    OnPropertyChanged(() => ErrorText);
                }
            }
        }

        public ICommand RotateCommand { get; }
        #endregion

        #region ctors

        protected LiveVideoViewModelBase()
        {
            HideOrShowCommand = new RelayCommand(HideOrShow);
            RotateCommand = new RelayCommand(RotateVideoScreen);
            _screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // The manager keeps a reference to this instance until DoDispose removes the handler.
            _screenStatusManager.ScreenStatusChanged += OnScreenStatusChanged;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Derived classes decide how to start playback again; nothing in this class calls it.
        /// </summary>
        public abstract void RetryPlay();

        /// <summary>
        /// Only one callback is kept, so a second registration replaces the first; status goes to
        /// Loading until the player reports otherwise.
        /// </summary>
        public void RegisterVideoDataReceiveCallback(Action<VideoFrameData> videoDataReceiveCallback)
        {
            _videoDataReceiveCallback = videoDataReceiveCallback;
            VideoStatus = ActivatorStatus.Loading;
        }

        public void UnRegisterVideoDataReceiveCallback()
        {
            _videoDataReceiveCallback = null;
        }
        #endregion

        #region private methods

        /// <summary>
        /// The event's value is ignored and IsFullScreen is simply toggled, so it stays correct
        /// only if each reported change alternates between portrait and landscape.
        /// </summary>
        private void OnScreenStatusChanged(object sender, ScreenStatus e)
        {
            IsFullScreen = !IsFullScreen;
        }

        private void RotateVideoScreen()
        {
            // Asks for the opposite of the current state, for example Landscape when IsFullScreen
            // is false; IsFullScreen itself changes only if the manager then raises
            // ScreenStatusChanged.
            _screenStatusManager?.ChangeScreenStatus(IsFullScreen ? ScreenStatus.Portrait : ScreenStatus.Landscape);
        }

        private void HideOrShow()
        {
            IsCollapse = !IsCollapse;
        }

        #endregion

        /// <summary>
        /// Unsubscribes before closing so the screen manager no longer holds this instance and no
        /// frame reaches a released callback.
        /// </summary>
        protected override void DoDispose()
        {
            _screenStatusManager.ScreenStatusChanged -= OnScreenStatusChanged;
            UnRegisterVideoDataReceiveCallback();
            ClosePlayer();
        }

        /// <summary>
        /// Clearing LiveUrl also reaches OnLiveUrlChanging, whose ClosePlayer call does nothing
        /// because the player is already gone.
        /// </summary>
        public void CloseVideoPlayer()
        {
            ClosePlayer();
            VideoStatus = ActivatorStatus.Closed;
            LiveUrl = string.Empty;
        }

        #region PlayLiveVideo

        protected virtual void OnLiveUrlChanging(string newUrl)
        {
            // On any other login source the URL is stored but no player is started or stopped
            // here.
            if (_platformManager.LoginSource != LoginSource.PersonalComputer)
                return;
            if (!string.IsNullOrEmpty(newUrl))
            {
                PlayVideo(newUrl);
            }
            else
            {
                ClosePlayer();
            }
        }

        /// <summary>
        /// Handlers are removed before Stop so that nothing the player reports while stopping
        /// reaches this view model.
        /// </summary>
        private void ClosePlayer()
        {
            if (_player != null)
            {
                _player.StatusChanged -= OnPlayerStatusChanged;
                _player.VideoFrameReceived -= OnFrameReceived;
                _player.Stop();
                _player = null;
            }
        }

        private void PlayVideo(string liveVideoUrl)
        {
            try
            {
                // Closing first keeps the old player's events from mixing with the new one's.
                ClosePlayer();
                _player = _platformManager.LivePlayManager.ApplyPlayer(liveVideoUrl);
                _player.StatusChanged += OnPlayerStatusChanged;
                _player.VideoFrameReceived += OnFrameReceived;
                _player.Play();
            }
            catch (Exception ex)
            {
                // If Play throws after ApplyPlayer succeeded, the new player stays in _player with
                // its handlers attached until the next ClosePlayer.
                Logger.WriteLineError($"PlayVideoFailed: {ex}");
                VideoStatus = ActivatorStatus.Fail;
            }
        }

        private void OnPlayerStatusChanged(object sender, LiveStatusData e)
        {
            // 013's player reports LiveStatus: frame and publish errors fail at once, a lost or
            // timed-out connection is retried once, waiting and retrying show loading.
            var status = e.Status;
            Logger.WriteLineInfo($"Play Status changed: {status}");
            switch (status)
            {
                case LiveStatus.PreviewReciveFrameError:
                case LiveStatus.StartPublishError:
                    ErrorText = status.ToString();
                    VideoStatus = ActivatorStatus.Fail;
                    break;
                case LiveStatus.DisConnect:
                case LiveStatus.RequestTimeout:
                    // With the counter at 0 the first drop replays LiveUrl and sets it to 1; the
                    // next drop fails and resets it to 0, so a later drop gets one replay again.
                    if (_playerRetryCount < 1)
                    {
                        Logger.WriteLineInfo("Retry player");
                        _playerRetryCount++;
                        VideoStatus = ActivatorStatus.Loading;
                        PlayVideo(LiveUrl);
                    }
                    else
                    {
                        _playerRetryCount = 0;
                        ErrorText = status.ToString();
                        VideoStatus = ActivatorStatus.Fail;
                    }
                    break;
                // Any status not listed leaves VideoStatus and ErrorText unchanged.
                case LiveStatus.Waiting:
                case LiveStatus.Retrying:
                    VideoStatus = ActivatorStatus.Loading;
                    break;
            }
        }

        /// <summary>
        /// Frames that arrive with no callback registered are dropped.
        /// </summary>
        private void OnFrameReceived(object sender, VideoFrameData e)
        {
            _videoDataReceiveCallback?.Invoke(e);
        }


        #endregion
    }
}
