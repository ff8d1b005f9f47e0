/*
 * Drives a real-time chat room view. It mirrors the chat videos held by the RTC live manager as
 * member view models, tracks which ultrasound stream is selected for the main area, and runs a
 * once-per-second talk timer. Video changes arrive through ChatVideoCollectionChanged and are
 * turned into member view models by AddRangeChatVideos, with collection edits and most visibility
 * changes run on the main dispatcher. SelectedLvie, IsCartPlayerFullScreen and ShowLeftScreen set
 * one another, so changing one can change the others. Closing or switching tabs resets the timer
 * and selection and exits the chat on a thread-pool task, and DoDispose unhooks the manager events
 * and disposes members and the timer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Timers;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Models;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.RemoteDiagnosis;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels
{
    /// <summary>
    /// View model for one chat table's live session, built against the table passed in and the
    /// managers fetched from AppManager.Instance in the constructor.
    /// </summary>
    class RTCChatRoomViewModel : ViewModel
    {
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        /// <summary>
        /// Backing field for SelectedLvie; the member shown in the main area, or null when the
        /// normal layout is shown.
        /// </summary>
        private IRTCChatMemberViewModel _selectedLive;
        /// <summary>
        /// Elapsed talk time; reset to zero each time a second talking member joins, and advanced
        /// one second per timer tick.
        /// </summary>
        private TimeSpan _talkTime;
        /// <summary>
        /// Interval of 1000 ms with AutoReset, created disabled; it starts only once two talking
        /// members are present.
        /// </summary>
        private readonly Timer _timer;
        private bool _isSpeech;
        private bool _isMessageEditorVisible;
        private bool _isMute;
        private bool _isSpeakerPlay;
        private bool _isExapnded;
        private bool _showLeftScreen;

        private readonly IRtcChatLiveManager _rtcChaLiveManager;
        private readonly IUIManager _uiManager;
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// Table whose Id and TableMembers are used when members join; it can be replaced later
        /// through SetLocalChatTable.
        /// </summary>
        private LocalChatTable _localChatTable;
        private bool _isVisibleTalkingTool;
        /// <summary>
        /// When true, an arriving terminal or cart stream is selected at once and the single-video
        /// command is run.
        /// </summary>
        private bool _isAppointment;
        /// <summary>
        /// Backing field for CartMemberLive; it is set only when a cart stream arrives for an
        /// appointment, and it is not part of ChatMemberCollection.
        /// </summary>
        private IRTCChatMemberViewModel _cartMemberLive;

        public ObservableCollection<IRTCChatMemberViewModel> ChatMemberCollection { get; }
        public IRTCChatMemberViewModel CartMemberLive {
            get => _cartMemberLive;
            set {
                // Compares references, so assigning the same instance again raises no
                // notification.
                if (!ReferenceEquals(_cartMemberLive, value))
                {
                    _cartMemberLive = value;
                    OnPropertyChanged(() => CartMemberLive);
                }
            }
        }

        private bool _isCartPlayerFullScreen = true;

        public bool IsCartPlayerFullScreen
        {
            get => _isCartPlayerFullScreen;
            set
            {
                if (_isCartPlayerFullScreen != value)
                {
                    _isCartPlayerFullScreen = value;
                    // The left screen is shown exactly when the cart player is not full screen;
                    // leaving full screen turns ShowLeftScreen on through its setter.
                    ShowLeftScreen = !_isCartPlayerFullScreen;
                    OnPropertyChanged(nameof(IsCartPlayerFullScreen));
                }
            }
        }

        /// <summary>
        /// 当前显示的超音波通道
        /// </summary>
        public IRTCChatMemberViewModel SelectedLvie {
            // Setting null brings back the normal layout (SetNormalScreen does this).
            get => _selectedLive;
            set {
                if (_selectedLive != value)
                {
                    // The previous selection is made visible again before the field changes, and
                    // the new one is then hidden, so the member moved to the main area does not
                    // also show in the list; SetSelectedLiveVisible skips both steps in speech
                    // mode.
                    SetSelectedLiveVisible(true);
                    _selectedLive = value;
                    SetSelectedLiveVisible(false);
                    OnPropertyChanged(() => SelectedLvie);
                    // A null value is not a dual-channel player, so clearing the selection always
                    // takes the else branch.
                    if (_selectedLive is UsDualChannelPlayerViewModel)
                    {
                        ShowLeftScreen = _selectedLive != null;
                    }
                    else
                    {
                        if (_selectedLive != null)
                        {
                            // Any non-null, non-dual-channel selection leaves cart full screen,
                            // and that setter also turns ShowLeftScreen on.
                            IsCartPlayerFullScreen = false;
                        }
                        if (!_isSpeech)
                        {
                            // Outside speech mode the left screen follows the selection: for
                            // example, setting null hides it. In speech mode it is forced off even
                            // right after the cart setter turned it on.
                            ShowLeftScreen = _selectedLive != null;
                        }
                        else
                        {
                            ShowLeftScreen = false;
                        }
                    }
                }
            }
        }

        public bool ShowLeftScreen
        {
            get => _showLeftScreen;
            set
            {
                if (_showLeftScreen != value)
                {
                    _showLeftScreen = value;
                    OnPropertyChanged(() => ShowLeftScreen);
                }
            }
        }

        public ButtonCommand CloseCommand { get; }
        public ButtonCommand HangUpCommand { get; }
        public ButtonCommand MuteCommand { get; }
        public ButtonCommand NormalScreenCommand { get; }
        public ButtonCommand HandsFreeCommand { get; }
        public ButtonCommand ExpandMessageEditorCommand { get; }
        public RangeIntOptionViewModel MicVolume { get; }
        public RangeIntOptionViewModel SpeakerVolume { get; }
        public ButtonCommand ShowSingleUltrasonicVideoCommand { get; }

        public bool IsMute {
            get => _isMute;
            set {
                if (_isMute!=value)
                {
                    _isMute = value;
                    OnPropertyChanged(()=>IsMute);
                }
            }
        }

        public bool IsSpeakerPlay {
            get => _isSpeakerPlay;
            set {
                if (_isSpeakerPlay!=value)
                {
                    _isSpeakerPlay = value;
                    OnPropertyChanged(()=>IsSpeakerPlay);
                }
            }
        }

        public bool IsSpeech {
            get => _isSpeech;
            set {
                if (_isSpeech != value)
                {
                    _isSpeech = value;
                    // HandsFreeCommand is shown only in speech (audio-only) mode, so it is
                    // refreshed on every change.
                    ChangeCommandVisible();
                    OnPropertyChanged(()=>IsSpeech);
                }
            }
        }

        public bool IsMessageEditorVisible {
            get => _isMessageEditorVisible;
            set {
                if (_isMessageEditorVisible != value)
                {
                    _isMessageEditorVisible = value;
                    OnPropertyChanged(()=>IsMessageEditorVisible);
                }
            }
        }

        public string TalkTimeString {
            get {
                // Hours are shown only once an hour is reached: 75 s gives "01:15" and 3725 s
                // gives "01:02:05". Days are in neither format, so only the Hours component (0-23)
                // is ever shown.
                string format = _talkTime.Hours > 0 ? @"hh\:mm\:ss" : @"mm\:ss";
                return _talkTime.ToString(format);
            }
        }

        public bool IsVisibleTalkingTool {
            get => _isVisibleTalkingTool;
            set {
                if (_isVisibleTalkingTool != value)
                {
                    _isVisibleTalkingTool = value;
                    OnPropertyChanged(()=>IsVisibleTalkingTool);
                }
            }
        }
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

        /// <summary>
        /// Raised from OnIsVisible with the new IsVisible value.
        /// </summary>
        public event EventHandler<bool> IsVisibleChanged;

        /// <summary>
        /// Replaces the table and appointment flag for members added after this call; existing
        /// members keep the table members they were built with.
        /// </summary>
        public void SetLocalChatTable(LocalChatTable localChatTable, bool isAppointment = false)
        {
            _localChatTable = localChatTable;
            _isAppointment = isAppointment;
        }

        public RTCChatRoomViewModel(LocalChatTable localChatTable, bool isAppointment = false)
        {
            Logger.WriteLineDebug("RTCChatRoomViewModel    begin");
            _isAppointment = isAppointment;
            // The remote diagnosis manager is needed first, since the screen count and expert flag
            // below decide whether the single-video command starts visible.
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _remoteDiagnosisManager.TerminalLiveScreenStateChanged += OnTerminalLiveScreenStateChanged;

            IsExpanded = true;
            _localChatTable = localChatTable;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            var sysMgr = AppManager.Instance.GetManager<ISystemManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _rtcChaLiveManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
            IsVisible = false;
            // _isSpeech still has its default false at this point, so the description is always
            // the video text here.
            Description = _isSpeech ? "LiveTalkingSpeechMessage" : "LiveTalkingVideoMessage";
            CloseCommand = new ButtonCommand(OnClose, "Close Chat LiveTalking");
            // Hang-up and close share OnClose, so both ask for confirmation when a local video is
            // in the chat.
            HangUpCommand = new ButtonCommand(OnClose, "HangUp");
            MuteCommand = new ButtonCommand(OnMute, "Mute");
            HandsFreeCommand = new ButtonCommand(OnHandsFree,"HandsFree") { IsVisible = IsSpeech};
            NormalScreenCommand = new ButtonCommand(SetNormalScreen, "");
            ExpandMessageEditorCommand = new ButtonCommand(o => { IsMessageEditorVisible = !IsMessageEditorVisible; },
                "ExpanderMessageEditor");
            int screenCount = _remoteDiagnosisManager.GetScreenCount();
            ShowSingleUltrasonicVideoCommand = new ButtonCommand(OnShowSingleUltrasonicVideo, "OpenLive") {IsVisible = false};
            // The single-video command needs at least three screens and an expert user; afterwards
            // OnTerminalLiveScreenStateChanged can switch it on or off whatever the screen count.
            if (screenCount > 2 && _remoteDiagnosisManager.IsExpert)
            {
                ShowSingleUltrasonicVideoCommand.IsVisible = true;
            }
            ChatMemberCollection = new ObservableCollection<IRTCChatMemberViewModel>();
            _timer = new Timer { Interval = 1000, AutoReset = true, Enabled = false };
            _timer.Elapsed += UpdateTalkTime;
            // If a volume parameter is missing, the matching volume property stays null, so
            // bindings must accept a null MicVolume or SpeakerVolume.
            var micVolumeParameter = sysMgr.GetParameter<RangeIntParameter>("SystemMICVolume");
            if (micVolumeParameter != null)
            {
                MicVolume = new RangeIntOptionViewModel(micVolumeParameter, "{0}");
            }

            var speakerVolumeParameter = sysMgr.GetParameter<RangeIntParameter>("SystemSpeakerVolume");
            if (speakerVolumeParameter != null)
            {
                SpeakerVolume = new RangeIntOptionViewModel(speakerVolumeParameter, "{0}");
            }
            // Videos already in the chat are loaded before the change event is subscribed, so a
            // room opened mid-call starts with the current members.
            AddRangeChatVideos(_rtcChaLiveManager.ChatVideos);
            _rtcChaLiveManager.ChatVideoCollectionChanged += OnChatVideoCollectionChanged;
            _rtcChaLiveManager.TerminalIsLivingInOtherRoom += OnTerminalIsLivingInOtherRoom;
            Logger.WriteLineDebug("RTCChatRoomViewModel    end");
        }

        /// <summary>
        /// Skipped in speech mode; a null selection or one that is not a ViewModel is left alone.
        /// </summary>
        private void SetSelectedLiveVisible(bool isVisible)
        {
            if(IsSpeech) return;
            if (_selectedLive is ViewModel viewModel)
            {
                viewModel.IsVisible = isVisible;
            }
        }

        private void OnTerminalIsLivingInOtherRoom(object sender, EventArgs e)
        {
            _uiManager.ShowHintMessage("TerminalIsLivingInOtherRoom");
        }

        /// <summary>
        /// Normal screen state shows the single-video command; any other state hides it.
        /// </summary>
        private void OnTerminalLiveScreenStateChanged(object sender, TerminalScreenState e)
        {
            if (e == TerminalScreenState.Normal)
            {
                ShowSingleUltrasonicVideoCommand.IsVisible = true;
            }
            else
            {
                ShowSingleUltrasonicVideoCommand.IsVisible = false;
            }
        }

        async void OnShowSingleUltrasonicVideo(object obj)
        {
            // Re-checks screens, expert role and an active consultation when run, because the
            // command can be visible while these no longer hold.
            if (_remoteDiagnosisManager.GetScreenCount() < 3 || !_remoteDiagnosisManager.IsExpert || !_remoteDiagnosisManager.IsConsultating) return;
            var data = SelectedLvie;
            // Only a dual-channel player opens the ultrasound page. For a cart member or talking
            // member nothing happens unless a dual-channel player is selected.
            if (data is UsDualChannelPlayerViewModel playViewModel)
            {
                var chatTableUltrasound = new ChatTableUltrasoundVideoViewModel(playViewModel);
                await _uiManager.ShowPageAsync<IChatTableUltrasoundVideoModel>(chatTableUltrasound,false,false);
            }
        }

        void SetNormalScreen(object obj)
        {
            SelectedLvie = null;
        }

        void OnChatVideoCollectionChanged(
            object sender, CollectionChangedArgs<ChatVideo> e)
        {
            // Removals are handled only while the collection has members; removals that reach an
            // empty collection are ignored.
            if (e.RemovedItems != null)
            {
                if (ChatMemberCollection != null && ChatMemberCollection.Count > 0)
                {
                    foreach (ChatVideo chatVideo in e.RemovedItems)
                    {
                        // The cart player lives outside the collection, so it is matched and
                        // disposed on its own.
                        if (CartMemberLive != null && chatVideo.ChatSubscriberId == CartMemberLive.ChatSubscriberId)
                        {
                            CartMemberLive.Dispose();
                            CartMemberLive = null;
                        }
                        IRTCChatMemberViewModel chatMemberViewModel =
                            ChatMemberCollection.FirstOrDefault(v => v.ChatSubscriberId == chatVideo.ChatSubscriberId);
                        if (chatMemberViewModel != null)
                        {
                            // Disposed on the calling thread, then removed on the dispatcher;
                            // Contains guards against the member having been removed already.
                            chatMemberViewModel.Dispose();
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                if (ChatMemberCollection.Contains(chatMemberViewModel))
                                {
                                    ChatMemberCollection.Remove(chatMemberViewModel);
                                }
                                var chats = ChatMemberCollection.Where(x=>x.GetType() == typeof(RTCChatTalkingMemberViewModel)).ToList();
                                // With fewer than two talking members there is no conversation, so
                                // the talking tool hides and the timer stops; _talkTime keeps its
                                // value until the next start resets it.
                                if (chats.Count < 2)
                                {
                                    IsVisibleTalkingTool = false;
                                    _timer.Stop();
                                }
                            });
                        }
                    }
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        // An empty room hides itself. When the one member left is a dual-channel
                        // player, the selection is cleared so the player goes back to the normal
                        // layout.
                        if (ChatMemberCollection.Count <= 0)
                        {
                            IsVisible = false;
                        }
                        else if (ChatMemberCollection.Count == 1)
                        {
                            if (ChatMemberCollection.FirstOrDefault().GetType() ==
                                typeof(UsDualChannelPlayerViewModel))
                            {
                                SetNormalScreen(null);
                            }
                        }
                    });
                }
            }
            if (e.AddedItems != null && e.AddedItems.Count() != 0)
            {
                // Exact type checks: a batch holding any TerminalVideo or RtmpTerminalVideo does
                // not mark this table as the living table, while a batch of only other videos,
                // subclasses included, does.
                if (!e.AddedItems.Any(c=>c.GetType() == typeof(RtmpTerminalVideo) || c.GetType() == typeof(TerminalVideo)))
                {
                    _rtcChaLiveManager.CurrentLivingTableId = _localChatTable.Id;
                }
                AddRangeChatVideos(e.AddedItems);
            }
        }

        /// <summary>
        /// Builds a member view model for each new video, keyed by ChatSubscriberId. The is-checks
        /// run in order and the first match wins, so a type matching more than one branch is
        /// treated as the earlier one.
        /// </summary>
        private void AddRangeChatVideos(IEnumerable<ChatVideo> addedItems)
        {
            foreach (ChatVideo chatVideo in addedItems)
            {
                var chatMemberViewModel =
                    ChatMemberCollection.FirstOrDefault(v => v.ChatSubscriberId == chatVideo.ChatSubscriberId);
                // A subscriber already in the collection is skipped, so repeated or overlapping
                // batches add no duplicate.
                if (chatMemberViewModel != null)
                {
                    continue;
                }

                if (chatVideo is LocalVideo localVideo)
                {
                    RTCChatTalkingMemberViewModel rtcChatTalkingMemberViewModel =
                        new RTCChatTalkingMemberViewModel(localVideo, _localChatTable.TableMembers);
                    
                    var accountManager = AppManager.Instance.GetManager<IAccountManager>();
                    var account = accountManager.CurrentAccountDetail;

                    // Audio-only local members show the current account's small avatar, or the
                    // default avatar when it is null or empty.
                    if (localVideo.OnlyAudio)
                    {
                        
                        if (account.SmallAvatar == null || account.SmallAvatar.Length == 0)
                        {
                            rtcChatTalkingMemberViewModel.DefaultImageSource = LoadImageHelper.LoadDefaultUserAvatar();
                        }
                        else
                        {
                            rtcChatTalkingMemberViewModel.DefaultImageSource = account.SmallAvatar;
                        }                
                    }
                    // Joining with the local video clears any selection, and IsSpeech then follows
                    // whether the local video is audio only, which also updates HandsFreeCommand.
                    SelectedLvie = null;
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        IsSpeech = localVideo.OnlyAudio;
                        ChatMemberCollection.Add(rtcChatTalkingMemberViewModel);
                    });
                }
                else if (chatVideo is TerminalVideo terminalVideo)
                {
                    var viewmodel = new UsDualChannelPlayerViewModel(terminalVideo, _localChatTable.TableMembers, false);
                    viewmodel.IsLive = true;
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        // Terminal players are inserted at the front, so ultrasound streams lead
                        // the member list.
                        ChatMemberCollection.Insert(0, viewmodel);
                        IsVisible = true;
                        if (_isAppointment)
                        {
                            SelectedLvie = viewmodel;
                            // For an appointment the new stream is selected and the single-video
                            // page is requested; that command still does nothing unless its own
                            // screen, role and consultation checks pass.
                            ShowSingleUltrasonicVideoCommand.Execute(null);
                        }
                    });
                }
                else if (chatVideo is RemoteVideo remoteVideo)
                {
                    int index = 0;
                    // Remote talkers go right after the dual-channel players: with two terminal
                    // players, index is 2. This relies on those players sitting at the front, as
                    // the terminal branches insert them.
                    var chatCount = ChatMemberCollection.Count(v => v is UsDualChannelPlayerViewModel);
                    if (chatCount > 0)
                    {
                        index = chatCount;
                    }
                    RTCChatTalkingMemberViewModel otherRtcChatTalkingMemberViewModel =
                        new RTCChatTalkingMemberViewModel(chatVideo, _localChatTable.TableMembers);
                    if (remoteVideo.OnlyAudio)
                    {
                        LocalTableMember localTableMember = _localChatTable.TableMembers.FirstOrDefault(m => m.MemberId == remoteVideo.ChatSubscriberId);
                        if (localTableMember == null)
                        {
                            otherRtcChatTalkingMemberViewModel.DefaultImageSource = LoadImageHelper.LoadDefaultUserAvatar();
                        }
                        else
                        {
                            otherRtcChatTalkingMemberViewModel.DefaultImageSource = localTableMember.DisplaySmallAvatar;
                        }
                    }
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        ChatMemberCollection.Insert(index, otherRtcChatTalkingMemberViewModel);
                        var chats = ChatMemberCollection.Where(x=>x.GetType() == typeof(RTCChatTalkingMemberViewModel)).ToList();
                        // The room and timer start only once two talking members exist, for
                        // example the local member plus the first remote one; a third member
                        // restarts the count from zero.
                        if (chats.Count < 2) return;
                        IsVisible = true;
                        _talkTime = TimeSpan.Zero;
                        OnPropertyChanged(()=>TalkTimeString);
                        IsVisibleTalkingTool = true;
                        _timer.Start();
                    });
                }
                else if (chatVideo is RtmpTerminalVideo rtmpTerminalVideo)
                {
                    // RTMP terminals are wrapped through their RtmpPlayer but otherwise handled
                    // like terminal videos: inserted first and auto-selected for appointments.
                    var viewmodel = new UsDualChannelPlayerViewModel(rtmpTerminalVideo.RtmpPlayer, _localChatTable.TableMembers, false);
                    viewmodel.IsLive = true;
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        ChatMemberCollection.Insert(0, viewmodel);
                        IsVisible = true;
                        if (_isAppointment)
                        {
                            SelectedLvie = viewmodel;
                            ShowSingleUltrasonicVideoCommand.Execute(null);
                        }
                    });
                }
                else if (chatVideo is Plugins.CartSystem.CartTerminalVideo cartTerminalVideo)
                {
                    // Cart streams are never added to the collection; the view model is kept as
                    // CartMemberLive only for an appointment, where it also goes full screen.
                    var viewmodel = new Plugins.CartSystem.UsCartMemberPlayerViewModel(cartTerminalVideo, _localChatTable.TableMembers) { IsLive = true };
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        IsVisible = true;
                        if (_isAppointment)
                        {
                            CartMemberLive = viewmodel;
                            IsCartPlayerFullScreen = true;
                            ShowSingleUltrasonicVideoCommand.Execute(null);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Runs on a timer thread-pool thread once per second and adds one second per tick; it does
        /// not read the elapsed event time.
        /// </summary>
        private void UpdateTalkTime(object sender, ElapsedEventArgs e)
        {
            _talkTime = _talkTime.Add(new TimeSpan(0, 0, 1));
            OnPropertyChanged(()=>TalkTimeString);
        }

        void ChangeCommandVisible()
        {
            if (HandsFreeCommand != null)
            {
                HandsFreeCommand.IsVisible = IsSpeech;
            }
        }

        async void OnClose(object obj)
        {
            await CloseLiveTalking();
        }

        void OnHandsFree(object obj)
        {
            // Switches the speaker, then mirrors the platform's new speaker state.
            _platformManager.AudioPlayHelper.SwitchPlayDevice();
            IsSpeakerPlay = _platformManager.AudioPlayHelper.IsSpeakerPlay;
        }

        void OnMute(object obj)
        {
        }

        /// <summary>
        /// Terminal info is cleared before the confirmation, so it is gone even if the user answers
        /// No.
        /// </summary>
        public async Task CloseLiveTalking()
        {
            try
            {
                _rtcChaLiveManager.TerminalLiveMessageId = string.Empty;
                _rtcChaLiveManager.TerminalInfo = null;
                bool needClosed = true;
                // Confirmation is asked only when the chat holds a local video, and only a Yes
                // answer closes it. The message text depends on speech mode.
                if (_rtcChaLiveManager.ChatVideos.Any(v=>v is LocalVideo))
                {
                    string confirmMsg = IsSpeech ? "CloseSpeechChatConfirm2" : "CloseVideoChatConfirm2";
                    needClosed = await _uiManager.ShowMessageBoxAsync(
                                     "Warning",
                                     confirmMsg,
                                     MessageBoxButtonEnum.YesNo)
                                 == MessageBoxResult.Yes;
                }

                if (needClosed)
                {
                    // Clearing the selection first restores the old selection's visibility before
                    // the room hides.
                    SelectedLvie = null;
                    _timer.Stop();
                    _talkTime = default;
                    IsVisible = false;
                    // ExitChat runs on a thread-pool task so the UI thread is not held while the
                    // chat ends.
                    await Task.Run(() =>
                    {
                        _rtcChaLiveManager.ExitChat("RTCViewModel->CloseLiveTalking");
                    });
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Close chat live talking view error {e}");
            }
        }

        /// <summary>
        /// Same teardown as CloseLiveTalking but without confirmation, and it exits only when the
        /// manager still holds chat videos.
        /// </summary>
        public async Task SwitchToOtherTabs()
        {
            try
            {
                _rtcChaLiveManager.TerminalInfo = null;
                _rtcChaLiveManager.TerminalLiveMessageId = string.Empty;
                if (_rtcChaLiveManager.ChatVideos.Count > 0)
                {
                    SelectedLvie = null;
                    _timer.Stop();
                    _talkTime = default;
                    IsVisible = false;
                    await Task.Run(() => { _rtcChaLiveManager.ExitChat("RTCViewModel->SwitchToOtherTabs"); });
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Switch chat live talking view error {e}");
            }
        }
        protected override void OnIsVisible()
        {
            base.OnIsVisible();
            // Lets outside listeners follow the room's visibility, which the collection and close
            // handlers change.
            IsVisibleChanged?.Invoke(this, IsVisible);
        }

        protected override void DoDispose()
        {
            try
            {
                // Clearing the selection first makes the previously selected member visible again
                // before all members are disposed.
                SelectedLvie = null;
                // All three manager events are unhooked so the managers stop calling into this
                // disposed instance.
                _remoteDiagnosisManager.TerminalLiveScreenStateChanged -= OnTerminalLiveScreenStateChanged;
                _rtcChaLiveManager.ChatVideoCollectionChanged -= OnChatVideoCollectionChanged;
                _rtcChaLiveManager.TerminalIsLivingInOtherRoom -= OnTerminalIsLivingInOtherRoom;
                foreach (IRTCChatMemberViewModel chatMemberViewModel in ChatMemberCollection)
                {
                    chatMemberViewModel.Dispose();
                }

                CartMemberLive?.Dispose();
                IsVisible = false;
                // The handler is removed before Stop and Dispose, so a tick already in flight
                // cannot reach UpdateTalkTime later.
                _timer.Elapsed -= UpdateTalkTime;
                _timer.Stop();
                _timer.Dispose();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Close RTC Chat Room View Model error {e}");
            }
        }
    }
}
