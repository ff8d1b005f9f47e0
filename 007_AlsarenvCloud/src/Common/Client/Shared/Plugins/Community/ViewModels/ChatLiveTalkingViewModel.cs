using Syncfusion.XForms.TabView;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    /// <summary>
    /// View model for a voice or video call in one chat table. It only shows itself while the
    /// manager's current call belongs to this table and has been accepted.
    /// </summary>
    internal class ChatLiveTalkingViewModel : ViewModel
    {
        private readonly IPlatformManager _platformManager;
        private readonly LocalChatTable _localChatTable;
        private readonly Timer _timer;
        private readonly IUIManager _uiManager;
        private readonly ILiveTalkingManager _liveTalkingManager;
        private readonly ChatLiveViewModel _selfCameraLive;
        private readonly ChatLiveViewModel _otherCameraLive;

        private TimeSpan _talkTime;
        private bool _isSpeech;
        private ChatLiveViewModel _selectedLive;
        private bool _isFullScreen;
        private bool _isMessageEditorVisible;
        private bool _isMute;
        private bool _isSpeakerPlay;
        private bool _isExapnded;



        public ChatTeminalLiveViewModel TerminalLive { get; }

        public List<ChatLiveViewModel> ChatLives { get; }

        /// <summary>
        /// Selecting a camera feed deselects the terminal feed. Setting null leaves the terminal
        /// selection as it is.
        /// </summary>
        public ChatLiveViewModel SelectedLvie
        {
            get => _selectedLive;
            set
            {
                if (_selectedLive != value)
                {
                    _selectedLive = value;
                    if (_selectedLive != null)
                    {
                        TerminalLive.IsSelected = false;

                    }

                    OnPropertyChanged(() => SelectedLvie);
                }
            }
        }

        public ButtonCommand CloseCommand { get; }

        public ButtonCommand HangUpCommand { get; }

        public ButtonCommand MuteCommand { get; }

        public ButtonCommand SwitchCameraCommand { get; }
        public ButtonCommand HandsFreeCommand { get; }

        public string TalkTimeString
        {
            get
            {
                // Hours are shown only when present. For example, 3725 seconds shows as 01:02:05
                // and 125 seconds as 02:05.
                var format = _talkTime.Hours > 0 ? @"hh\:mm\:ss" : @"mm\:ss";
                return _talkTime.ToString(format);
            }
        }

        public RangeIntOptionViewModel MicVolume { get; }

        public RangeIntOptionViewModel SpeakerVolume { get; }

        public bool IsSpeech
        {
            get => _isSpeech;
            set
            {
                if (_isSpeech != value)
                {
                    _isSpeech = value;
                    ChangeCommandVisible();
                    OnPropertyChanged(() => IsSpeech);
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
                    // Entering full screen always hides the message editor. Leaving full screen
                    // does not show it again.
                    if (_isFullScreen == true) {
                        IsMessageEditorVisible = false;
                    }
                    OnPropertyChanged(() => IsFullScreen);
                }
            }
        }

        public ButtonCommand FullScreenCommand { get; }

        public ButtonCommand SingleClickTerminalLiveCommand { get; }

        public bool IsMessageEditorVisible
        {
            get => _isMessageEditorVisible;
            set
            {
                if (_isMessageEditorVisible != value)
                {
                    _isMessageEditorVisible = value;
                    OnPropertyChanged(() => IsMessageEditorVisible);
                }
            }
        }
        public ButtonCommand ExpandMessageEditorCommand { get; }

        /// <summary>
        /// 是否麦克风静音
        /// </summary>
        public bool IsMute
        {
            get => _isMute;
            set
            {
                if (_isMute != value)
                {
                    _isMute = value;
                    OnPropertyChanged(() => IsMute);
                }
            }
        }

        /// <summary>
        /// 是否Speaker播放
        /// </summary>
        public bool IsSpeakerPlay
        {
            get => _isSpeakerPlay;
            set
            {
                if (_isSpeakerPlay != value)
                {
                    _isSpeakerPlay = value;
                    OnPropertyChanged(() => IsSpeakerPlay);
                }
            }
        }

        public event EventHandler<bool> IsVisibleChanged;

        public bool IsExpanded
        {
            get => _isExapnded;
            set
            {
                if (_isExapnded != value)
                {
                    _isExapnded = value;
                    OnPropertyChanged(() => IsExpanded);
                }
            }
        }
        public ChatLiveTalkingViewModel(LocalChatTable localChatTable)
        {
            Logger.WriteLineDebug("ChatLiveTalkingViewModel    begin");
            _isFullScreen = false;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            var systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _timer = new Timer
            {
                Interval = 1000,
                AutoReset = true,
                Enabled = false
            };
            // Elapsed is raised on a thread-pool thread, not the UI thread, once every 1000 ms.
            // Each tick adds exactly one second.
            _timer.Elapsed += UpdateTalkTime;

            _localChatTable = localChatTable;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _liveTalkingManager = AppManager.Instance.GetManager<ILiveTalkingManager>();
            _liveTalkingManager.CancelLiveTalkingReceived += OnLiveTalkingCancelled;
            _liveTalkingManager.AcceptLiveTalkingReceived += OnAcceptLiveTalkingReceived;
            // The view is visible only when all three hold: a current call exists, it belongs to
            // this table, and its state is Accepted.
            IsVisible = ( _liveTalkingManager.CurrentLiveTalking != null
                && _liveTalkingManager.CurrentLiveTalking.ChatTableId == localChatTable.Id) && _liveTalkingManager.CurrentLiveTalking.State == LiveTalkingState.Accepted;

            IsSpeech = _liveTalkingManager.CurrentLiveTalking != null && _liveTalkingManager.CurrentLiveTalking.LiveTalkingMode == LiveTalkingMode.Speech;

            // Description holds a resource key, not display text.
            Description = _isSpeech ? "LiveTalkingSpeechMessage" : "LiveTalkingVideoMessage";
            // The counter only runs when a call is already live. Otherwise
            // OnAcceptLiveTalkingReceived starts it later.
            if (IsVisible)
            {
                _timer.Start();
            }

            _selfCameraLive = new ChatLiveViewModel(_liveTalkingManager.SelfCameraLive);
            _otherCameraLive = new ChatLiveViewModel(_liveTalkingManager.OtherCameraLive);
            // The other party's feed comes first in the list, so it is the first feed the view
            // binds to.
            ChatLives = new List<ChatLiveViewModel>
            {
               _otherCameraLive,
               _selfCameraLive
            };


            TerminalLive = new ChatTeminalLiveViewModel();
            TerminalLive.LiveOpenChangedEvent += OnTerminalLiveChanged;
            CloseCommand = new ButtonCommand(OnClose, "Close Chat LiveTalking");
            HangUpCommand = new ButtonCommand(OnClose, "HangUp");
            MuteCommand = new ButtonCommand(OnMute, "Mute");
            // IsSpeech was assigned above, before these commands existed, so ChangeCommandVisible
            // skipped them. Their first visibility has to be set here.
            SwitchCameraCommand = new ButtonCommand(OnSwitch, "SwitchCamera") { IsVisible = !IsSpeech };
            HandsFreeCommand = new ButtonCommand(OnHandsFree, "HandsFree") { IsVisible = IsSpeech };
            var micParameter = systemManager.GetParameter<RangeIntParameter>("SystemMICVolume");
            if (micParameter != null)
            {
                MicVolume = new RangeIntOptionViewModel(micParameter, "{0}");
            }

            var speakerParameter = systemManager.GetParameter<RangeIntParameter>("SystemSpeakerVolume");
            if (speakerParameter != null)
            {
                SpeakerVolume = new RangeIntOptionViewModel(speakerParameter, "{0}");
            }

            FullScreenCommand = new ButtonCommand(SetFullScreen);
            SingleClickTerminalLiveCommand = new ButtonCommand(o =>
            {
                SelectedLvie = null;
                TerminalLive.IsSelected = true;
            });

            ExpandMessageEditorCommand = new ButtonCommand(o => { IsMessageEditorVisible = !IsMessageEditorVisible; }, "ExpanderMessageEditor");



            Logger.WriteLineDebug("ChatLiveTalkingViewModel InitializeAvatarsAsync   begin");
           
            // This returns at once and the avatars fill in later on a thread-pool thread. Both
            // camera view models must exist before this call, because the background work writes
            // to them.
            InitializeAvatarsAsync();
            Logger.WriteLineDebug("ChatLiveTalkingViewModel InitializeAvatarsAsync   end");

            IsMute = _liveTalkingManager.OtherCameraLive.IsMute;

            Logger.WriteLineDebug("ChatLiveTalkingViewModel    end");
        }

        private void InitializeAvatarsAsync()
        {
            //异步执行 加载头像 防止阻塞UI加载
            Task.Run(() =>
            {
                Logger.WriteLineDebug("ChatLiveTalkingViewModel Async InitializeAvatars   begin");
                InitializeAvatars();
                Logger.WriteLineDebug("ChatLiveTalkingViewModel Async InitializeAvatars   end");
            });
        }
        private void ChangeCommandVisible()
        {
            // The null checks are needed because the IsSpeech setter runs in the constructor
            // before the commands are created.
            if (SwitchCameraCommand != null)
            {
                SwitchCameraCommand.IsVisible = !IsSpeech;
            }

            if (HandsFreeCommand != null)
            {
                HandsFreeCommand.IsVisible = IsSpeech;
            }
        }

        private void OnHandsFree(object obj)
        {
            _platformManager.AudioPlayHelper.SwitchPlayDevice();
            IsSpeakerPlay = _platformManager.AudioPlayHelper.IsSpeakerPlay;
        }

        private void OnSwitch(object obj)
        {
            // The button stays disabled for the whole call to SwitchCamera.
            SwitchCameraCommand.IsEnabled = false;
            _liveTalkingManager.SwitchCamera();
            SwitchCameraCommand.IsEnabled = true;
        }

        private void OnMute(object obj)
        {
            _liveTalkingManager.SetMute();
            IsMute = _liveTalkingManager.SelfCameraLive.IsMute;
        }

        private void SetFullScreen(object args)
        {
            // A terminal argument selects the terminal feed and clears any camera selection before
            // the toggle.
            if (args is ChatTeminalLiveViewModel)
            {
                TerminalLive.IsSelected = true;
                SelectedLvie = null;
            }

            if (args is ChatLiveViewModel liveViewModel)
            {
                // In speech mode there is no video to enlarge, so tapping a camera feed returns
                // without toggling full screen.
                if (IsSpeech)
                {
                    return;
                }

                SelectedLvie = liveViewModel;
            }

            // Any other argument, including null, only toggles full screen and leaves the
            // selection unchanged.
            IsFullScreen = !IsFullScreen;
        }

        private void OnTerminalLiveChanged(object sender, EventArgs e)
        {
            // Full screen is left only when the terminal feed has closed and no camera feed is
            // selected, so nothing would be left to show.
            if (!TerminalLive.IsVisible && SelectedLvie == null)
            {
                IsFullScreen = false;
            }
        }

        private void InitializeAvatars()
        {
            try
            {
                var accountManager = AppManager.Instance.GetManager<IAccountManager>();
                var accoutDetail =accountManager.CurrentAccountDetail;
                // Both a null avatar and an empty one fall back to the default avatar.
                if (accoutDetail.SmallAvatar == null || accoutDetail.SmallAvatar.Length == 0)
                {
                    _selfCameraLive.DefaultImageSource = LoadImageHelper.LoadDefaultUserAvatar();
                }
                else
                {
                    _selfCameraLive.DefaultImageSource = accoutDetail.SmallAvatar;
                }

                // The other participant is the first member whose id differs from the current
                // account's id. If several members qualify, only the first one is used.
                var targetTableMember = _localChatTable.TableMembers.FirstOrDefault(f => f.MemberId != accoutDetail.Id);

                if (targetTableMember == null)
                {
                    _otherCameraLive.DefaultImageSource = LoadImageHelper.LoadDefaultUserAvatar();
                    Logger.WriteLineError("Get targetTableMember fail");
                    return;
                }

                var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                // Only the first matching local member record is used.
                var detail = localDataManager.GetMany<LocalTableMember>(m => m.MemberId == targetTableMember.MemberId).FirstOrDefault();

                if (detail == null)
                {
                    _otherCameraLive.DefaultImageSource = LoadImageHelper.LoadDefaultUserAvatar();
                    Logger.WriteLineError("Get LocalTableMember fail:" + targetTableMember.MemberId);
                    return;
                }



                if (detail.SmallAvatar == null || detail.SmallAvatar.Length == 0)
                {
                    _otherCameraLive.DefaultImageSource = LoadImageHelper.LoadDefaultUserAvatar();
                }
                else
                {
                    _otherCameraLive.DefaultImageSource = detail.SmallAvatar;
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged. Avatars not assigned yet keep their previous value.
                Logger.WriteLineError($"ChatLiveTalkingViewModel with chatTableId {this._localChatTable?.Id} InitializeAvatars error {ex}");
            }
        }

        private void UpdateTalkTime(object sender, ElapsedEventArgs e)
        {
            _talkTime = _talkTime.Add(new TimeSpan(0, 0, 1));
            OnPropertyChanged(() => TalkTimeString);
        }

        private void OnAcceptLiveTalkingReceived(object sender, LiveTalkingInfo liveTalkingInfo)
        {
            try
            {
                // Accept events for other tables, or for any state other than Accepted, are
                // ignored.
                if (_localChatTable.Id == liveTalkingInfo.ChatTableId && liveTalkingInfo.State == LiveTalkingState.Accepted)
                {
                    // This reload runs on the thread that raised the event, before the UI updates
                    // are dispatched.
                    TerminalLive.ReloadPlayLiveFromRtcTerminalLive();
                    // Bound properties are changed on the main dispatcher, because the event may
                    // arrive on another thread. BeginInvoke does not wait, so the timer below may
                    // start before this block runs.
                    _platformManager.MainDispatcher.BeginInvoke(() =>
                    {
                        IsSpeech = _liveTalkingManager.CurrentLiveTalking != null && _liveTalkingManager.CurrentLiveTalking.LiveTalkingMode == LiveTalkingMode.Speech;
                        Description = _isSpeech ? "LiveTalkingSpeechMessage" : "LiveTalkingVideoMessage";
                        IsVisible = true;
                        IsExpanded = true;
                        // The call time restarts from zero for every accepted call.
                        _talkTime = new TimeSpan();
                    });
                    _timer.Start();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"ChatLiveTalking handle accept live talking error {ex}");
            }
        }

        private void OnLiveTalkingCancelled(object sender, string e)
        {
            // The event argument is the chat table id of the cancelled call.
            if (_localChatTable.Id == e)
            {
                // Full screen is left first, so the view does not stay enlarged after it is
                // hidden.
                IsFullScreen = false;
                _timer.Stop();
                IsVisible = false;
            }
        }

        private async void OnClose(object obj)
        {
            await CloseLiveTalking();
        }

        /// <summary>
        /// Returns true when there is no live call for this table or when the user confirms the
        /// hang-up. Returns false when the user answers No or when an error is logged.
        /// </summary>
        public async Task<bool> CloseLiveTalking()
        {
            bool result;
            try
            {
                if (_liveTalkingManager.CurrentLiveTalking != null && _liveTalkingManager.CurrentLiveTalking.State == LiveTalkingState.Accepted &&
                    _liveTalkingManager.CurrentLiveTalking.ChatTableId == _localChatTable.Id)
                {
                    // The confirmation text key depends on whether the call is speech or video.
                    var confirmMsg = _liveTalkingManager.CurrentLiveTalking.LiveTalkingMode == LiveTalkingMode.Speech ? "CloseSpeechChatConfirm2" : "CloseVideoChatConfirm2";
                    var confirm = await _uiManager.ShowMessageBoxAsync("Warning", confirmMsg, MessageBoxButtonEnum.YesNo);
                    if (confirm == MessageBoxResult.Yes)
                    {
                        // The local UI is hidden and the counter stopped before awaiting the
                        // manager, so the view closes without waiting for the cancel to finish.
                        IsFullScreen = false;
                         _timer.Stop();
                        IsVisible = false;
                        await _liveTalkingManager.CancelCurrentLiveTalking();
                    }
                    else
                    {
                        //点击取消返回
                        return false;
                    }
                }
                result = true;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Close chat live talking view error {ex}");
                result = false;
                
            }
            return result;
        }

        

        /// <summary>
        /// Unlike CloseLiveTalking, this asks for no confirmation and leaves the view state
        /// untouched. It only cancels a call that is accepted and belongs to this table.
        /// </summary>
        public async void CancelLiveTalking()
        {
            if (_liveTalkingManager.CurrentLiveTalking != null && _liveTalkingManager.CurrentLiveTalking.State == LiveTalkingState.Accepted &&
                   _liveTalkingManager.CurrentLiveTalking.ChatTableId == _localChatTable.Id) 
            {
                await _liveTalkingManager.CancelCurrentLiveTalking();
            }

        }

        protected override void OnIsVisible()
        {
            base.OnIsVisible();

            // Listeners are told the new visibility after the base class has handled the change.
            IsVisibleChanged?.Invoke(this, IsVisible);
        }

        protected override void DoDispose()
        {
            try
            {
                // Handlers are detached first, so manager events cannot reach this object while
                // its feeds are being disposed.
                TerminalLive.LiveOpenChangedEvent -= OnTerminalLiveChanged;
                _liveTalkingManager.CancelLiveTalkingReceived -= OnLiveTalkingCancelled;
                _liveTalkingManager.AcceptLiveTalkingReceived -= OnAcceptLiveTalkingReceived;
               

                IsFullScreen = false;
                // The two camera feeds and the terminal feed are owned here and are disposed with
                // this view model.
                ChatLives.ForEach(l => l.Dispose());
                TerminalLive.Dispose();
                IsVisible = false;
                // The timer is stopped before it is disposed, so no further ticks update the talk
                // time.
                _timer.Stop();
                _timer.Dispose();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Close chat live talking view error {ex}");
            }
        }
    }

#if false // second copy: part 013's ChatLiveViewModel is built
    /// <summary>
    /// Camera feed that also carries the avatar bytes to show when no video is displayed.
    /// </summary>
    internal class ChatLiveViewModel : LiveViewModel
    {
        public byte[] DefaultImageSource { get; set; }

        public ChatLiveViewModel(LiveBase live) : base(live)
        {
        }   
    }
#endif
}
