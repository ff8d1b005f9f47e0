/*
 * Holds the bindable state of one live video view and drives an ILiveVideoPlayer obtained from the
 * platform manager's LivePlayManager. Assigning a new LiveUrl calls OnLiveUrlChanging before the
 * value is stored. On PersonalComputer logins that hook closes any current player and, for a
 * non-empty URL, creates, subscribes and starts a new one. Player status changes reach listeners
 * through VideoStatus and VideoStatusChanged, and frames through PreviewImageReceived. ClosePlayer
 * is the single teardown path: it stops, unsubscribes and disposes the player and raises
 * VideoClosed. CloseVideoPlayer, SetErrorText and disposal all lead to it.
 */
using System;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels
{
    public abstract class UsLiveViewModelBase : ViewModel
    {
        /// <summary>
        /// Set only by PlayVideo and cleared only by ClosePlayer.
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
        private object _closePlayerLocker = new object();        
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
                OnPropertyChanged("IsShowRetryButton");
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

        public string LiveUrl
        {
            get => _liveUrl;
            set
            {
                // Assigning the same URL does nothing, so reassigning it does not restart
                // playback. OnLiveUrlChanging runs before the field is updated, so inside that
                // hook the getter still returns the old URL.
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
                if (!(_channelDescription == value))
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

        protected UsLiveViewModelBase()
        {
            HideOrShowCommand = new RelayCommand(HideOrShow);
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();            
        }        

        private void OnScreenStatusChanged(object sender, ScreenStatus e)
        {
            // Any status other than Portrait counts as full screen.
            IsFullScreen = e != ScreenStatus.Portrait;            
        }

        private void HideOrShow()
        {
            IsCollapse = !IsCollapse;
        }

        protected override void DoDispose()
        {
            // Exceptions are logged rather than rethrown, so a failing player cannot make disposal
            // throw.
            try
            {                
                if (_screenStatusManager != null)
                    _screenStatusManager.ScreenStatusChanged -= OnScreenStatusChanged;
                ClosePlayer();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Live video DoDispose ex:{ex}");
            }
        }

        public void CloseVideoPlayer()
        {
            // ClosePlayer runs first. The following LiveUrl change then reaches OnLiveUrlChanging
            // with null, whose own ClosePlayer finds no player, so VideoClosed is raised at most
            // once.
            ClosePlayer();
            LiveUrl = null;
        }

        public void SetErrorText(string errorText, bool isShowRetry = false)
        {
            ErrorText = TranslateHelper.Translate(errorText);
            // Empty rather than null means a change from null still counts as a change, so
            // OnLiveUrlChanging runs and closes any running player.
            LiveUrl = string.Empty;
            IsShowRetryButton = isShowRetry;
        }
        
        protected virtual void OnLiveUrlChanging(string newUrl)
        {
            // For other login sources no player is created here; the setter still stores and
            // announces the URL.
            if (_platformManager.LoginSource != LoginSource.PersonalComputer)
                return;

            Logger.WriteLineInfo($"OnLiveUrlChanging,{GetType()},{ChannelDescription.ToString()}");

            if (!string.IsNullOrEmpty(newUrl))
            {
                // The old player is closed before the new one is created, so only one player is
                // subscribed at a time.
                ClosePlayer();
                PlayVideo(newUrl);                
            }
            else
            {
                ClosePlayer();                
            }                        
        }

        private void ClosePlayer()
        {
            // Unsubscribing before Dispose keeps late status or frame callbacks from reaching this
            // view model. VideoClosed fires only when a player actually existed.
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

                _player = _platformManager.LivePlayManager.ApplyPlayer(liveVideoUrl);

                Logger.WriteLineInfo("Player Created");

                _player.StatusChanged += OnPlayerStatusChanged;
                _player.VideoFrameReceived += OnFrameReceived;
                _player.Play();

                Logger.WriteLineInfo("Player end");
            }
            catch (Exception ex)
            {
                // If ApplyPlayer throws, _player stays null. If Play throws, the subscribed player
                // remains and the next ClosePlayer still stops and disposes it. Either way the
                // failure is reported as ConnectionFail.
                Logger.WriteLineError($"PlayVideoFailed: {ex}");
                VideoStatus = LiveStatus.ConnectionFail;
            }
        }

        private void OnPlayerStatusChanged(object sender, LiveStatusData e)
        {
            // DownloadSpeed updates are filtered out so they do not overwrite the current playback
            // status.
            if (e.Status != LiveStatus.DownloadSpeed)
                VideoStatus = e.Status;
        }

        private void OnFrameReceived(object sender, VideoFrameData e)
        {
            PreviewImageReceived?.Invoke(this, e);
        }
    }    
}
