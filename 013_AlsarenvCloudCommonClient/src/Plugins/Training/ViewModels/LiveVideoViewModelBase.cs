/*
 * Base view model for a live video tile that owns at most one player from the platform live play
 * manager and restarts it when LiveUrl changes. The LiveUrl setter calls OnLiveUrlChanging before
 * storing the new value. For a Classroom login, that closes the old player and, for a non-empty
 * url, applies, subscribes and plays a new one. Player statuses other than heartbeats become
 * VideoStatus, and frames are forwarded as PreviewImageReceived. Screen orientation reported by
 * the screen status manager drives IsFullScreen.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Windows.Input;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public abstract class LiveVideoViewModelBase : ViewModel, ILiveVideoViewModel
    {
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
        private bool _isShowRetryButton;

        public event EventHandler<LiveStatus> VideoStatusChanged;

        public event EventHandler VideoClosed;

        public event EventHandler<VideoFrameData> PreviewImageReceived;

        public bool IsShowRetryButton
        {
            get { return _isShowRetryButton; }
            set
            {
                if (_isShowRetryButton == value)
                    return;
                _isShowRetryButton = value;
                OnPropertyChanged(nameof(IsShowRetryButton));
            }
        }

        /// <summary>
        /// Every assignment raises VideoStatusChanged, even for an unchanged value, and no
        /// PropertyChanged is raised.
        /// </summary>
        public LiveStatus VideoStatus
        {
            get { return _videoStatus; }
            set
            {
                _videoStatus = value;
                VideoStatusChanged?.Invoke(this, value);
            }
        }

        /// <summary>
        /// OnLiveUrlChanging runs before _liveUrl is updated, so the old url is still stored while
        /// it runs. There, null and empty both count as no url.
        /// </summary>
        public string LiveUrl
        {
            get { return _liveUrl; }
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
            get { return _isBusy; }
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
            get { return _isMainScreen; }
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
            get { return _isFullScreen; }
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
            get { return _isCollapse; }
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
            get { return _channelDescription; }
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
            get { return _errorText; }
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

        private readonly object _closePlayerLocker = new object();

        /// <summary>
        /// Subscribes to screen status changes here; DoDispose removes the handler and closes any
        /// open player.
        /// </summary>
        protected LiveVideoViewModelBase()
        {
            HideOrShowCommand = new RelayCommand(HideOrShow);

            RotateCommand = new RelayCommand(RotateVideoScreen);
           
            _screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _screenStatusManager.ScreenStatusChanged += OnScreenStatusChanged;
        }

        /// <summary>
        /// Any orientation other than Portrait counts as full screen.
        /// </summary>
        private void OnScreenStatusChanged(object sender, ScreenStatus e)
        {
            IsFullScreen = e != ScreenStatus.Portrait;
        }

        /// <summary>
        /// Asks for Portrait when full screen, otherwise LandscapeLeft. IsFullScreen changes only
        /// when the manager raises ScreenStatusChanged.
        /// </summary>
        private void RotateVideoScreen()
        {
            _screenStatusManager?.ChangeScreenStatus(IsFullScreen ? ScreenStatus.Portrait : ScreenStatus.LandscapeLeft);
        }

        private void HideOrShow()
        {
            IsCollapse = !IsCollapse;
        }

        protected override void DoDispose()
        {
            try
            {
               
                _screenStatusManager.ScreenStatusChanged -= OnScreenStatusChanged;
                ClosePlayer();
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("Live video DoDispose ex:{0}", e));
            }
        }

        /// <summary>
        /// Closes the player first, so the following change of LiveUrl to null finds no player left
        /// to close. VideoClosed is raised only if a player was open.
        /// </summary>
        public void CloseVideoPlayer()
        {
            ClosePlayer();
            LiveUrl = null;
        }

        /// <summary>
        /// Shows the translated error and sets LiveUrl to empty, which closes the player for
        /// Classroom logins. The retry button appears only when requested.
        /// </summary>
        public void SetErrorText(string errorText, bool isShowRetry = false)
        {
            ErrorText = TranslateHelper.Translate(errorText);
            LiveUrl = string.Empty;
            IsShowRetryButton = isShowRetry;
        }

        /// <summary>
        /// The player is managed only for Classroom logins; for any other login source, a url
        /// change leaves the player untouched.
        /// </summary>
        protected virtual void OnLiveUrlChanging(string newUrl)
        {
            if (_platformManager.LoginSource == LoginSource.Classroom)
            {
                Logger.WriteLineInfo(string.Format("OnLiveUrlChanging,{0},{1}", GetType(), ChannelDescription.ToString()));
                if (!string.IsNullOrEmpty(newUrl))
                {
                    ClosePlayer();
                    PlayVideo(newUrl);
                }
                else
                {
                    ClosePlayer();
                }
            }
        }

        /// <summary>
        /// Does nothing when no player is open. Otherwise it stops the player, unsubscribes from
        /// it, disposes it, clears the field and raises VideoClosed, so VideoClosed fires once per
        /// player.
        /// </summary>
        private void ClosePlayer()
        {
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

        /// <summary>
        /// A failure while applying or starting the player is logged and reported as VideoStatus
        /// End.
        /// </summary>
        private void PlayVideo(string liveVideoUrl)
        {
            try
            {
                Logger.WriteLineInfo("PlayVideo Start");
                _player = _platformManager.LivePlayManager.ApplyPlayer(liveVideoUrl);
          
                Logger.WriteLineInfo("Player Created");
                _player.StatusChanged += OnPlayerStatusChanged;
                _player.VideoFrameReceived += OnFrameReceived;
                _player.Play();
                Logger.WriteLineInfo("Player end");
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("PlayVideoFailed: {0}", e));
                VideoStatus = LiveStatus.End;
            }
        }

        /// <summary>
        /// Heartbeat statuses are dropped; every other status is passed on, even when it equals the
        /// current one.
        /// </summary>
        private void OnPlayerStatusChanged(object sender, LiveStatusData e)
        {
            if (e.Status != LiveStatus.HeartBeat)
                VideoStatus = e.Status;
        }

        private void OnFrameReceived(object sender, VideoFrameData e)
        {
                PreviewImageReceived?.Invoke(this, e);
        }
    }
}
