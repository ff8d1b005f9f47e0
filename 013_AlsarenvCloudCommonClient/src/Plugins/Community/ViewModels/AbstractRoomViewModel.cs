/*
 * Base view model for a live-talking room. It holds the chat members, the selected live member,
 * call controls (commands, mute, volume, camera, recording) and a talk-time clock. The constructor
 * gets its managers from AppManager.Instance, subscribes to terminal screen-state changes and the
 * system mic and speaker volume parameters, builds the commands, and creates a one-second timer
 * that starts disabled. Selecting a live member drives member visibility and ShowLeftScreen, which
 * in turn recomputes the room's IsVisible from its members. Most command handlers here are empty
 * virtual hooks, and DoDispose undoes the subscriptions, the timer and the selection before
 * disposing the members.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Timers;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.RemoteDiagnosis;
using Alsaren.vCloud.Common.Client.Plugins.Community.Models;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using SizeF = System.Drawing.SizeF;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.ConsultationViewModel;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class AbstractRoomViewModel : ViewModel
    {
        /// <summary>
        /// Receives the recording flag from IsRecording and raises TerminalLiveScreenStateChanged;
        /// the constructor subscribes to that event and DoDispose unsubscribes.
        /// </summary>
        protected readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        protected readonly IAccountManager _accountManager;

        /// <summary>
        /// Starts empty in the constructor. ShowLeftScreen scans it to derive IsVisible,
        /// ClearInteractiveBoard walks it, and DoDispose disposes each entry without removing it.
        /// </summary>
        public ObservableCollection<IChatMemberViewModel> ChatMemberCollection { get; protected set; }
        protected IChatMemberViewModel _selectedLive;

        /// <summary>
        /// Replaced with a new instance each time OnShowSingleUltrasonicVideo opens the
        /// split-screen page, and its CloseFenPing event is wired to OnCloseFenPing.
        /// </summary>
        public ChatTableUltrasoundVideoViewModel ChatTableUltrasound;

        /// <summary>
        /// Pushes only real changes to the remote diagnosis manager and raises no PropertyChanged.
        /// While it is true, OnShowSingleUltrasonicVideo refuses to split the screen.
        /// </summary>
        public bool IsRecording
        {
            get => _isRecording;
            set
            {
                if (_isRecording != value)
                {
                    _isRecording = value;
                    _remoteDiagnosisManager.SetIsRecording(value);
                }
            }
        }


        /// <summary>
        /// Raised only from DoDispose, with false, for appointment rooms.
        /// </summary>
        public virtual event EventHandler<bool> IsChatRoomActive;

        private bool _isRecording;

        private bool _isCameraOpen;

        /// <summary>
        /// Speech mode accepts only ChatTerminalViewModel or null; other members are silently
        /// ignored. Setting the same instance again is a no-op.
        /// </summary>
        public IChatMemberViewModel SelectedLvie
        {
            get => _selectedLive;
            set
            {
                if (_liveTalkingMode == LiveTalkingMode.Speech && value != null &&
                    !(value is ChatTerminalViewModel))
                {
                    return;
                }
                if (ReferenceEquals(_selectedLive, value))
                {
                    return;
                }

                // Makes the outgoing member visible again, so a member hidden while selected is
                // not left hidden once it is deselected.
                SetSelectedLiveVisibleStatus(true);

                // A terminal that loses the selection to a non-terminal or to null is told its
                // small player is no longer in position; a switch from one terminal to another
                // sends nothing.
                if (_selectedLive is ChatTerminalViewModel lastTeminal)
                {
                    if (value == null || !(value is ChatTerminalViewModel))
                    {
                        lastTeminal.OnSmallPlayerPositionChanged(false);
                    }
                }

                _selectedLive = value;
                // The new selection stays visible only in appointment rooms. Otherwise it is
                // hidden, and a null value hides nothing because SetSelectedLiveVisibleStatus
                // skips null.
                if (IsAppointment && value != null)
                {
                    SetSelectedLiveVisibleStatus(true);
                }
                else
                {
                    SetSelectedLiveVisibleStatus(false);
                }
                Logger.WriteLineInfo($"SelectedLive_ current value type is {value?.GetType().ToString()}");
                OnPropertyChanged(() => SelectedLvie);
                // A terminal selection always opens the left screen. Any other selection opens it
                // only when it is non-null and the mode isn't Speech; for example, null in Speech
                // mode gives false.
                if (_selectedLive is ChatTerminalViewModel)
                {
                    ShowLeftScreen = _selectedLive != null;
                }
                else
                {
                    if (_liveTalkingMode != LiveTalkingMode.Speech)
                    {
                        ShowLeftScreen = _selectedLive != null;
                    }
                    else
                    {
                        ShowLeftScreen = false;
                    }
                }
            }
        }

        /// <summary>
        /// Raised with this as sender by OnLoadEndChanged, and with a null sender when the terminal
        /// screen returns to Normalized.
        /// </summary>
        public virtual event EventHandler<bool> LoadEndChanged;

        protected bool _showLeftScreen;
        /// <summary>
        /// On a real change, IsVisible becomes true if any member is visible, stopping at the first
        /// visible one. The new flag value itself is not used in that test, and an empty collection
        /// gives false.
        /// </summary>
        public bool ShowLeftScreen
        {
            get => _showLeftScreen;
            set
            {
                if (_showLeftScreen != value)
                {
                    _showLeftScreen = value;
                    var isvisible = false;
                    foreach (var teminalLiveViewModel in ChatMemberCollection)
                    {
                        isvisible = isvisible || teminalLiveViewModel.IsVisible;
                        if (isvisible)
                            break;
                    }

                    IsVisible = isvisible;
                    OnPropertyChanged(() => ShowLeftScreen);
                }
            }
        }

        public ButtonCommand CloseCommand { get; }

        public ButtonCommand RefreshCommand { get; }

        public ButtonCommand HangUpCommand { get; }
        public ButtonCommand MuteCommand { get; }

        public ButtonCommand SwitchCameraCommand { get; }
        public ButtonCommand NormalScreenCommand { get; }

        public ButtonCommand HandsFreeCommand { get; }

        public ButtonCommand ExpandMessageEditorCommand { get; }

        /// <summary>
        /// Stays null when the "SystemMICVolume" parameter is not found; SpeakerVolume behaves the
        /// same for its own parameter.
        /// </summary>
        public RangeIntOptionViewModel MicVolume { get; }

        public RangeIntOptionViewModel SpeakerVolume { get; }

        public ButtonCommand CloseTerminalCommand { get; }

        public ButtonCommand ShowSingleUltrasonicVideoCommand { get; }

        public ButtonCommand ReportCommand { get; }

        public ButtonCommand OpenTheConsultationFileCommand { get; }



        protected bool _isMute;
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

        protected bool _isSpeakerPlay;
        /// <summary>
        /// Every assignment hides CloseTerminalCommand, even when the value is unchanged.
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

                CloseTerminalCommand.IsVisible = false;
            }
        }

        protected LiveTalkingMode _liveTalkingMode = LiveTalkingMode.Undefined;
        /// <summary>
        /// Always raises PropertyChanged and updates hands-free visibility, but it does not
        /// re-check the current selection against the new mode.
        /// </summary>
        public LiveTalkingMode LiveTalkingMode
        {
            get => _liveTalkingMode;
            set
            {
                _liveTalkingMode = value;
                ChangeCommandVisible();
                OnPropertyChanged(() => LiveTalkingMode);
            }
        }

        /// <summary>
        /// Hands-free is offered only in Speech mode.
        /// </summary>
        private void ChangeCommandVisible()
        {
            if (HandsFreeCommand != null)
            {
                HandsFreeCommand.IsVisible = _liveTalkingMode == LiveTalkingMode.Speech;
            }
        }

        protected bool _isMessageEditorVisible;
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


        /// <summary>
        /// Counts up one second per timer tick. TalkTimeString switches to hh:mm:ss once a full
        /// hour is reached; for example, 75 s gives "01:15" and 3725 s gives "01:02:05".
        /// </summary>
        protected TimeSpan _talkTime = new TimeSpan();
        /// <summary>
        /// Fires every 1000 ms once enabled; the constructor leaves it disabled, so talk time stays
        /// at zero until something starts it.
        /// </summary>
        protected readonly Timer _timer;
        public string TalkTimeString
        {
            get
            {
                var format = _talkTime.Hours > 0 ? @"hh\:mm\:ss" : @"mm\:ss";
                return _talkTime.ToString(format);
            }
        }

        protected bool _isVisibleTalkingTool;
        public bool IsVisibleTalkingTool
        {
            get => _isVisibleTalkingTool;
            set
            {
                if (_isVisibleTalkingTool != value)
                {
                    _isVisibleTalkingTool = value;
                    OnPropertyChanged(() => IsVisibleTalkingTool);
                }
            }
        }

        protected bool _isExapnded;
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

        public bool IsCartPlayerFullScreen { get; internal set; }

        protected bool _isAppointment;
        /// <summary>
        /// Raises no PropertyChanged. It decides selection visibility, camera-position handling and
        /// whether DoDispose raises IsChatRoomActive.
        /// </summary>
        public bool IsAppointment
        {
            get => _isAppointment;
            set
            {
                if (_isAppointment != value)
                {
                    _isAppointment = value;
                }
            }
        }

        public ViewModel ParentViewModel { get; set; }

        /// <summary>
        /// The device call is skipped when DeviceManager is null, but the flag and the notification
        /// still change.
        /// </summary>
        public bool IsMicMute
        {
            get => _isMicMute;
            set
            {
                if (_isMicMute != value)
                {
                    _isMicMute = value;
                    _platformManager.DeviceManager?.SetMicMute(_isMicMute);
                    OnPropertyChanged(() => IsMicMute);
                }
            }
        }

        /// <summary>
        /// Has no equality check, so every set calls OnCameraStatusSwitch and notifies. The
        /// constructor writes the field directly so that hook doesn't run at startup.
        /// </summary>
        public bool IsCameraOpen
        {
            get => _isCameraOpen;
            set
            {
                _isCameraOpen = value;
                OnCameraStatusSwitch(_isCameraOpen);
                OnPropertyChanged(() => IsCameraOpen);
            }
        }

        public bool IsSpeakerMute
        {
            get => _isSpeakerMute;
            set
            {
                if (_isSpeakerMute != value)
                {
                    _isSpeakerMute = value;
                    _platformManager.DeviceManager?.SetSpeakMute(_isSpeakerMute);
                    OnPropertyChanged(() => IsSpeakerMute);
                }
            }
        }

        protected readonly IUIManager _uiManager;

        protected readonly IPlatformManager _platformManager;

        /// <summary>
        /// IsAppointment and ParentViewModel are assigned before anything else reads them, and the
        /// managers are fetched before the commands and parameters that use them.
        /// </summary>
        public AbstractRoomViewModel(bool isAppointment, ViewModel parentViewModel)
        {
            IsAppointment = isAppointment;
            ParentViewModel = parentViewModel;
            _isCameraOpen = true;

            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _remoteDiagnosisManager.TerminalLiveScreenStateChanged += OnTerminalLiveScreenStateChanged;
            IsExpanded = true;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            var systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();

            IsVisible = false;

            IsVisibleTalkingTool = false;
            // LiveTalkingMode is still Undefined here, so this always picks the video message; the
            // same applies to hands-free visibility below.
            Description = LiveTalkingMode == LiveTalkingMode.Speech ? "LiveTalkingSpeechMessage" : "LiveTalkingVideoMessage";

            CloseCommand = new ButtonCommand(OnClose, "Close Chat LiveTalking");
            RefreshCommand = new ButtonCommand(OnRefresh, "Retry");
            HangUpCommand = new ButtonCommand(OnClose, "EndConsultation");
            MuteCommand = new ButtonCommand(OnMute, "Mute");
            SwitchCameraCommand = new ButtonCommand(OnSwitchCamera, "SwitchCamera");
            HandsFreeCommand = new ButtonCommand(OnHandsFree, "HandsFree");
            HandsFreeCommand.IsVisible = _liveTalkingMode == LiveTalkingMode.Speech;
            NormalScreenCommand = new ButtonCommand(SetNormalScreen);
            ExpandMessageEditorCommand = new ButtonCommand(o =>
            {
                IsMessageEditorVisible = !IsMessageEditorVisible;
            }, "ExpanderMessageEditor");
            
            CloseTerminalCommand = new ButtonCommand(OnCloseTerminal) { IsVisible = false };

            ShowSingleUltrasonicVideoCommand = new ButtonCommand(OnShowSingleUltrasonicVideo, "OpenLive") { IsVisible = false };
            ReportCommand = new ButtonCommand(OnExecuteReport, "Report") { IsVisible = false };
            OpenTheConsultationFileCommand = new ButtonCommand(OpenTheConsultationFile);
            // Created after the commands; ShowLeftScreen and DoDispose iterate this collection, so
            // it must exist before either runs.
            ChatMemberCollection = new ObservableCollection<IChatMemberViewModel>();

            _timer = new Timer(1000)
            {
                AutoReset = true,
                Enabled = false
            };
            _timer.Elapsed += UpdateTalkTime;
            Logger.WriteLineInfo($"{nameof(AbstractRoomViewModel)}  _timer.Elapsed += UpdateTalkTime");

            // Each volume parameter is optional. When it is present, it is wrapped for the UI and
            // any change to it clears the matching mute flag.
            _systemMicVolume = systemManager.GetParameter<RangeIntParameter>("SystemMICVolume");
            if (_systemMicVolume != null)
            {
                MicVolume = new RangeIntOptionViewModel(_systemMicVolume, "SystemMICVolume");
                _systemMicVolume.ValueChanged += OnSystemMicVolumeChanged;
            }

            _systemSpeakerVolume = systemManager.GetParameter<RangeIntParameter>("SystemSpeakerVolume");
            if (_systemSpeakerVolume != null)
            {
                SpeakerVolume = new RangeIntOptionViewModel(_systemSpeakerVolume, "SystemSpeakerVolume");
                _systemSpeakerVolume.ValueChanged += OnSystemSpeakerVolumeChanged;
            }
        }
        /// <summary>
        /// OpenTheConsultationFile, OnExecuteReport and OnCameraStatusSwitch do nothing here until
        /// a subclass overrides them.
        /// </summary>
        protected virtual void OpenTheConsultationFile(object obj)
        {
        }
        protected virtual void OnExecuteReport(object obj)
        {
        }
        protected virtual void OnCameraStatusSwitch(bool isOpen)
        {

        }

        /// <summary>
        /// async void, so any exception from ShowPageAsync is not returned to the command. It only
        /// acts when the selection is a MeetingTerminalViewModel.
        /// </summary>
        protected async void OnShowSingleUltrasonicVideo(object obj)
        {
            if (IsRecording)
            {
                _uiManager.ShowMessageBox("Warning", "正在录制中无法分屏", MessageBoxButtonEnum.Ok);
                return;
            }
            if (SelectedLvie is MeetingTerminalViewModel meetingTerminalViewModel)
            {
                ChatTableUltrasound = new ChatTableUltrasoundVideoViewModel(meetingTerminalViewModel);
                ChatTableUltrasound.CloseFenPing += OnCloseFenPing;
                await _uiManager.ShowPageAsync<IChatTableUltrasoundVideoModel>(ChatTableUltrasound);
            }
        }

        /// <summary>
        /// Re-offers the split button and clears IsFenPing, which requires _terminalViewModel to be
        /// set.
        /// </summary>
        protected void OnCloseFenPing()
        {
            ShowSingleUltrasonicVideoCommand.IsVisible = true;
            _terminalViewModel.IsFenPing = false;
        }

        /// <summary>
        /// Normalized re-offers the split button, clears split state and signals load end with a
        /// null sender; any other state hides the button and marks the terminal as split.
        /// </summary>
        protected virtual void OnTerminalLiveScreenStateChanged(object sender, TerminalScreenState e)
        {
            if (e == TerminalScreenState.Normalized)
            {
                ShowSingleUltrasonicVideoCommand.IsVisible = true;
                _terminalViewModel.IsFenPing = false;
                LoadEndChanged?.Invoke(null, true);
            }
            else
            {
                ShowSingleUltrasonicVideoCommand.IsVisible = false;
                _terminalViewModel.IsFenPing = true;
            }
        }

        protected void OnHandsFree(object obj)
        {
            // The audio helper switches the speaker; the flag then reads its new state.
            _platformManager.AudioPlayHelper.SwitchPlayDevice();
            // Reading the helper's state instead of flipping the flag keeps IsSpeakerPlay equal to
            // the device; the assignment also hides CloseTerminalCommand.
            IsSpeakerPlay = _platformManager.AudioPlayHelper.IsSpeakerPlay;
        }

        /// <summary>
        /// Elapsed runs on a thread-pool thread, so the increment and notification are moved to the
        /// main dispatcher. Invoke blocks the timer thread until they finish, and each tick adds
        /// exactly one second.
        /// </summary>
        protected void UpdateTalkTime(object sender, ElapsedEventArgs e)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                _talkTime = _talkTime.Add(new TimeSpan(0, 0, 1));
                OnPropertyChanged(() => TalkTimeString);
            });
        }

        private bool _isCanRecord;

        public bool IsCanRecord
        {
            get => _isCanRecord;
            set
            {
                if (_isCanRecord != value)
                {
                    _isCanRecord = value;
                    OnPropertyChanged(() => IsCanRecord);
                }
            }
        }

        protected RangeIntParameter _systemMicVolume;
        protected RangeIntParameter _systemSpeakerVolume;
        protected bool _isMicMute;
        protected bool _isSpeakerMute;
        /// <summary>
        /// Any speaker volume change unmutes the speaker; if it was muted, this also calls
        /// SetSpeakMute(false) through the property.
        /// </summary>
        protected void OnSystemSpeakerVolumeChanged(object sender, EventArgs e)
        {
            IsSpeakerMute = false;
        }

        /// <summary>
        /// Likewise, a mic volume change unmutes the mic.
        /// </summary>
        protected void OnSystemMicVolumeChanged(object sender, EventArgs e)
        {
            IsMicMute = false;
        }

        /// <summary>
        /// SetNormalScreen, OnSwitchCamera and OnMute back NormalScreenCommand, SwitchCameraCommand
        /// and MuteCommand, so pressing those does nothing until overridden.
        /// </summary>
        protected virtual void SetNormalScreen(object obj)
        { 
        }

        protected virtual void OnSwitchCamera(object obj)
        {

        }

        protected virtual void OnMute(object obj)
        {

        }




        protected virtual void ShowAppointmentLeftView()
        {
           
        }

       

        public virtual void SwitchTable()
        {
           
        }

        /// <summary>
        /// Refreshes only when the terminal is a ChatTerminalViewModel; any other type, or null,
        /// does nothing.
        /// </summary>
        protected virtual void OnRefresh(object obj)
        {
            ((_terminalViewModel as ChatTerminalViewModel))?.RefreshTerminalLive(true);
        }

        /// <summary>
        /// Bound to both CloseCommand and HangUpCommand.
        /// </summary>
        protected virtual void OnClose(object obj)
        {
        }
        public virtual void OnLoadEndChanged()
        {
            LoadEndChanged?.Invoke(this, true);
        }

        /// <summary>
        /// In an appointment room, split screen always hides the selection; otherwise it is shown
        /// only when the camera is not in the big player. For example, e = true and no split means
        /// hidden. Non-appointment rooms always show it.
        /// </summary>
        protected void OnCameraPositionChanged(object sender, bool e)
        {
            IsCameraInBigTerminalPlayer = e;
            if (IsAppointment)
            {
                if (_terminalViewModel.IsFenPing)
                {
                    SetSelectedLiveVisibleStatus(false);
                    return;
                }
                SetSelectedLiveVisibleStatus(!e);
            }
            else
            {
                SetSelectedLiveVisibleStatus(true);
            }
        }

        /// <summary>
        /// Does nothing when no member is selected.
        /// </summary>
        public virtual void SetSelectedLiveVisibleStatus(bool isVisible)
        {
            if (_selectedLive != null)
            {
                _selectedLive.IsVisible = isVisible;
            }
        }

        /// <summary>
        /// Bound to CloseTerminalCommand, which starts hidden.
        /// </summary>
        protected virtual void OnCloseTerminal(object obj)
        {
        }

        protected virtual void OnTerminalClosed()
        {
        }

        public void ClearInteractiveBoard()
        {
            //清空交互图层
            foreach (var item in ChatMemberCollection)
            {
                // Each member clears its own board; an empty collection does nothing.
                item.ClearInteractiveBoard();
            }
        }

        public IChatMemberViewModel ChatTeminalLiveViewModel => _terminalViewModel;

        protected IChatMemberViewModel _terminalViewModel;
        /// <summary>
        /// Holds the last value passed to OnCameraPositionChanged.
        /// </summary>
        protected bool IsCameraInBigTerminalPlayer { get; private set; }

        public virtual void ChangeAppointmentStatus(bool isAppointment, ViewModel parentViewModel, string linstenerId = null){}

        /// <summary>
        /// Default finishes at once with no work.
        /// </summary>
        public virtual Task CloseLiveTalking()
        {
            return Task.CompletedTask;
        }

        public virtual void CleanupChatRoomUI()
        {
        }

        protected override void DoDispose()
        {
            if (_systemMicVolume != null)
            {
                _systemMicVolume.ValueChanged -= OnSystemMicVolumeChanged;
            }
            
            if (_systemSpeakerVolume != null)
            {
                _systemSpeakerVolume.ValueChanged -= OnSystemSpeakerVolumeChanged;
            }
           
            // The handler is removed before Stop, so a tick already queued on a pool thread cannot
            // run UpdateTalkTime against a disposed room.
            _timer.Elapsed -= UpdateTalkTime;
			Logger.WriteLineInfo($"{nameof(AbstractRoomViewModel)}  _timer.Elapsed -= UpdateTalkTime");
            _timer.Stop();
            _timer.Dispose();
            // Clears the selection while the members are still alive. The setter restores the
            // outgoing member's visibility and recomputes ShowLeftScreen from the collection; null
            // passes even the Speech-mode check.
            SelectedLvie = null;

            _remoteDiagnosisManager.TerminalLiveScreenStateChanged -= OnTerminalLiveScreenStateChanged;
            

            foreach (var teminalLiveViewModel in ChatMemberCollection)
            {
                teminalLiveViewModel.Dispose();
            }

            IsVisible = false;
            if (IsAppointment)
            {
                // Raised from a thread-pool task, so handlers may run after base.DoDispose has
                // returned.
                Task.Run(() =>
                {
                    IsChatRoomActive?.Invoke(this, false);
                });
            }



            base.DoDispose();
        }

        /// <summary>
        /// Once hidden, a background task waits one second, forces a collection and then waits for
        /// finalizers; becoming visible adds nothing.
        /// </summary>
        protected override void OnIsVisible()
        {
            base.OnIsVisible();

            if (!IsVisible)
            {
                Task.Run(() =>
                {
                    global::System.Threading.Thread.Sleep(1000);
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                });
            }
        }
    }
}
