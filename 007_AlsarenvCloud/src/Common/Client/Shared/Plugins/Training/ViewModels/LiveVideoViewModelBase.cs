/*
 * Drives a live video player from the LiveUrl property: when the platform's login source is
 * PersonalComputer, a new non-empty URL closes any current player, then obtains a new one from the
 * platform's live play manager and starts it, while a null or empty URL only closes it. Player
 * status reports are forwarded as VideoStatus, with DownloadSpeed reports dropped, and decoded
 * frames are re-raised as PreviewImageReceived. The screen status manager's orientation is
 * mirrored into IsFullScreen. Disposal unsubscribes from that manager and closes the player.
 */
using System;
using Newtonsoft.Json;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using System.Windows.Input;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public abstract class LiveVideoViewModelBase : ViewModel, ILiveVideoViewModel
    {
        #region Private Variables

        /// <summary>
        /// The active player, or null when none is playing; only PlayVideo and ClosePlayer replace
        /// it, attaching or detaching its two event handlers with it.
        /// </summary>
        private ILiveVideoPlayer _player;
        private string _liveUrl;
        private LiveStatus _videoStatus;

        private bool _isBusy;
        private bool _isMainScreen;
        private bool _isFullScreen;
        private bool _isCollapse;
        private ChannelDescription _channelDescription;
        private string _errorText;
        private readonly IScreenStatusManager _screenStatusManager;
        private readonly IPlatformManager _platformManager;
        private object _closePlayerLocker = new object();
        private bool _isShowRetryButton;

        #endregion Private Variables

        #region ILiveVideoViewModel

        public event EventHandler<LiveStatus> VideoStatusChanged;
        public event EventHandler VideoClosed;
        public event EventHandler<VideoFrameData> PreviewImageReceived;

        #endregion ILiveVideoViewModel

        public bool IsShowRetryButton
        {
            get => _isShowRetryButton;
            set
            {
                if (_isShowRetryButton == value)
                {
                    return;
                }
                _isShowRetryButton = value;
                OnPropertyChanged(nameof(IsShowRetryButton));
            }
        }

        /// <summary>
        /// Raises VideoStatusChanged on every assignment, even when the value is unchanged, and
        /// raises no PropertyChanged.
        /// </summary>
        public LiveStatus VideoStatus
        {
            get => _videoStatus;
            set
            {
                _videoStatus = value;
                VideoStatusChanged?.Invoke(this, value);
            }
        }

        #region PublicProperties

        /// <summary>
        /// OnLiveUrlChanging runs before the field is updated, so an override sees the old URL in
        /// LiveUrl and the new one in its argument; assigning the current value does nothing, so
        /// the player is not restarted.
        /// </summary>
        public string LiveUrl
        {
            get => _liveUrl;
            set
            {
                if (_liveUrl != value)
                {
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

        public bool IsMainScreen
        {
            get => _isMainScreen;
            set
            {
                if (_isMainScreen != value)
                {
                    _isMainScreen = value;
                    OnPropertyChanged(() => IsMainScreen);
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

        #endregion PublicProperties

        #region PrivateMethods

        protected LiveVideoViewModelBase()
        {
            HideOrShowCommand = new RelayCommand(HideOrShow);
            RotateCommand = new RelayCommand(RotateVideoScreen);
            _screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _screenStatusManager.ScreenStatusChanged += OnScreenStatusChanged;
        }

        private void OnScreenStatusChanged(object sender, ScreenStatus e)
        {
            // Any status other than Portrait counts as full screen, so FullScreen gives true and
            // Portrait gives false.
            IsFullScreen = e != ScreenStatus.Portrait;
        }

        private void RotateVideoScreen()
        {
            // Asks for FullScreen while IsFullScreen is true and Portrait otherwise; IsFullScreen
            // itself changes only through OnScreenStatusChanged when the manager reports a new
            // status.
            _screenStatusManager?.ChangeScreenStatus(IsFullScreen ? ScreenStatus.FullScreen : ScreenStatus.Portrait);
        }

        private void HideOrShow()
        {
            IsCollapse = !IsCollapse;
        }

        protected override void DoDispose()
        {
            // Unsubscribing first keeps screen status changes from reaching a disposed view model;
            // an exception from either step is logged and not rethrown.
            try
            {
                _screenStatusManager.ScreenStatusChanged -= OnScreenStatusChanged;
                ClosePlayer();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Live video {nameof(DoDispose)} ex:{ex}");
            }
        }

        public void CloseVideoPlayer()
        {
            // The player is already null when LiveUrl is cleared, so the ClosePlayer call inside
            // OnLiveUrlChanging finds nothing and VideoClosed is raised at most once.
            ClosePlayer();
            LiveUrl = null;
        }

        public void SetErrorText(string errorText, bool isShowRetry = false)
        {
            // Assigning an empty LiveUrl goes through OnLiveUrlChanging and closes any player,
            // unless LiveUrl is already empty, in which case the setter does nothing.
            ErrorText = TranslateHelper.Translate(errorText);
            LiveUrl = string.Empty;
            IsShowRetryButton = isShowRetry;
        }

        protected virtual void OnLiveUrlChanging(string newUrl)
        {
            // On any other login source the URL is only stored; no player is created or closed.
            if (_platformManager.LoginSource == LoginSource.PersonalComputer)
            {
                Logger.WriteLineInfo($"OnLiveUrlChanging,{GetType()},{ChannelDescription.ToString()}");
                if (!string.IsNullOrEmpty(newUrl))
                {
                    // The current player is closed first, then a new one replaces _player.
                    ClosePlayer();
                    PlayVideo(newUrl);
                }
                else
                {
                    ClosePlayer();
                }
            }
        }

        private void ClosePlayer()
        {
            // Does nothing when no player exists, so repeated calls are harmless; VideoClosed
            // fires only when a player was actually torn down. Handlers are removed before Dispose
            // so the old player's events no longer reach this view model.
            if (_player != null)
            {
                _player.Stop();
                _player.StatusChanged -= OnPlayerStatusChanged;
                _player.VideoFrameReceived -= OnFrameReceived;
                _player.Dispose();
                _player = null;
                VideoClosed?.Invoke(this, EventArgs.Empty);
            }
        }

        private void PlayVideo(string liveVideoUrl)
        {
            try
            {
                Logger.WriteLineInfo("PlayVideo Start");
                // If ApplyPlayer or Play throws, the error is logged and VideoStatus becomes
                // ConnectionFail; a player obtained before the failure stays in _player, so a
                // later ClosePlayer still releases it.
                _player = _platformManager.LivePlayManager.ApplyPlayer(liveVideoUrl);
                Logger.WriteLineInfo("Player Created");
                _player.StatusChanged += OnPlayerStatusChanged;
                _player.VideoFrameReceived += OnFrameReceived;
                _player.Play();
                Logger.WriteLineInfo("Player end");
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"PlayVideoFailed: {e}");
                VideoStatus = LiveStatus.ConnectionFail;
            }
        }

        private void OnPlayerStatusChanged(object sender, LiveStatusData e)
        {
            // DownloadSpeed reports are skipped so they never overwrite the connection status held
            // in VideoStatus.
            if (e.Status != LiveStatus.DownloadSpeed)
                VideoStatus = e.Status;
        }

        private void OnFrameReceived(object sender, VideoFrameData e)
        {
            // The frame is passed on unchanged, with this view model as the sender.
            PreviewImageReceived?.Invoke(this, e);
        }

        #endregion PrivateMethods
    }
}
