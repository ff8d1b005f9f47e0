/*
 * View model for the shared terminal in a meeting. It holds the current TerminalInfo and passes
 * the video provider's frames and live states on to the UI through events and properties. It also
 * keeps the whiteboard data: the user's own board, which is sent to every meeting member, and the
 * boards of other members, which are received from the chat manager. Assigning TerminalInfo sets
 * IsLive, and each change of IsLive detaches and then reattaches the provider and notification
 * handlers. The terminal id becomes ChatSubscriberId, which picks the set of whiteboards to load.
 * Failed or stalled terminal video shows a refresh button, and RefreshTerminalLive retries opening
 * the terminal through the meeting manager.
 */
using Alsaren.IUS.Common.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Live;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.ConsultationViewModel
{
    /// <summary>
    /// Wraps one shared terminal of a meeting for the consultation views, together with the
    /// whiteboards that belong to that terminal.
    /// </summary>
    public class MeetingTerminalViewModel : ViewModel, IChatMemberViewModel, IDisposable
    {
        private string _smallPlayerHideTitle = "CameraLive";
        private bool _isLive;
        private string _positionOnCollection;
        private TerminalInfo _terminalInfo;
        private IChatLiveManager _chatLiveManager;
        private IMeetingLiveManager _meetingLiveManager;
        private MeetingLiveVideoProvider _meetingLiveVideoProvider;
        private IvCloudClientManager _vCloudClientManager;
        private IPlatformManager _platformManager;
        private IUIManager _uiManager;
        private InteractiveBoardViewModel _myInteractiveBoard;
        private bool _isTerminalRefreshVisible;
        private LiveStatus _terminalVideoStatus;

        public bool isCamera;

        public bool IsBlockSelectedItemPreviewMouseDown { get; set; }
                
        public event EventHandler<VideoFrameData> TerminalFrameDataReceived;

        public event EventHandler<VideoFrameData> CameraFrameDataReceived;
        public event EventHandler<LiveStatusData> CameraLiveStatusChanged;

        public event EventHandler<TerminalInfo> TerminalInfoChangedWhileLiving;

        public string SmallPlayerHideTitle
        {
            get => _smallPlayerHideTitle;
            set
            {
                if (_smallPlayerHideTitle != value)
                {
                    _smallPlayerHideTitle = value;
                    OnPropertyChanged(() => SmallPlayerHideTitle);
                }
            }
        }

        /// <summary>
        /// Assigning a different value first sets IsLive to false, then stores the value, then sets
        /// IsLive to true if it is not null; assigning null leaves IsLive false.
        /// </summary>
        public TerminalInfo TerminalInfo
        {
            get => _terminalInfo;
            set
            {
                if (_terminalInfo != value)
                {
                    if (_terminalInfo != null)
                    {
                        // IsLive only acts on a real change, so the false step is needed when one
                        // non-null terminal replaces another; without it the handlers would not be
                        // detached and reattached for the new terminal.
                        IsLive = false;
                    }
                    _terminalInfo = value;
                    if (_terminalInfo != null)
                    {
                        IsLive = true;
                        // The whiteboards follow the terminal id. A null terminal leaves
                        // ChatSubscriberId at its old value.
                        ChatSubscriberId = TerminalInfo.Id;
                    }
                }
            }
        }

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

        private LiveStatus _cameraVideoStatus;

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

        /// <summary>
        /// OnLiveChanging runs before the stored value changes and OnLiveChanged runs after it,
        /// followed by IsLiveChanged with the new value; assigning the current value does nothing.
        /// </summary>
        public bool IsLive
        {
            get => _isLive;
            set
            {
                if (_isLive != value)
                {
                    OnLiveChanging();

                    _isLive = value;
                    OnPropertyChanged(() => IsLive);

                    OnLiveChanged();
                    IsLiveChanged?.Invoke(this, _isLive);
                }
            }
        }

        public event EventHandler<bool> IsLiveChanged;

        private bool _isShowMyInteractiveBoard;
        public bool IsShowMyInteractiveBoard
        {
            get => _isShowMyInteractiveBoard;
            set
            {
                if (_isShowMyInteractiveBoard != value)
                {
                    _isShowMyInteractiveBoard = value;
                    OnPropertyChanged(() => IsShowMyInteractiveBoard);
                }
            }
        }

        /// <summary>
        /// Unlike the other properties, this one raises a change notification even when the value
        /// stays the same.
        /// </summary>
        public string PositionOnCollection
        {
            get => _positionOnCollection;
            set
            {
                _positionOnCollection = value;
                OnPropertyChanged(() => PositionOnCollection);
            }
        }

        /// <summary>
        /// Raise event
        /// </summary>
        /// <param name="positionChanged"></param>
        public void OnSmallPlayerPositionChanged(bool positionChanged)
        {
            SmallPlayerPositionChanged?.Invoke(this, positionChanged);
        }

        public event EventHandler<bool> SmallPlayerPositionChanged;

        public bool IsCameraInBigTerminalPlayer { get; private set; } = false;

        /// <summary>
        /// The flag is always recorded, but CameraPositionChanged fires only when the
        /// consultation's terminal state is Idle; a null ConsultationInfo or TerminalInfo yields no
        /// event, and any exception is logged and swallowed.
        /// </summary>
        public void OnCameraPositionChanged(bool isPosition)
        {
            try
            {
                IsCameraInBigTerminalPlayer = isPosition;

                //只有未分屏时 需要将camera位置对换
                if (_meetingLiveManager.ConsultationInfo?.TerminalInfo?.State == LiveStates.Idle)
                {
                    CameraPositionChanged?.Invoke(this, isPosition);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"MeetingTerminalViewModel OnCameraPositionChanged ex:{e}");
            }
        }

        public event EventHandler<bool> CameraPositionChanged;

        private string _chatSubscriberId;
        /// <summary>
        /// A new id resets the boards: the own board is emptied locally, then the other boards are
        /// rebuilt from the chat manager's stored data for each meeting member under this id.
        /// Members without stored data get no board.
        /// </summary>
        public string ChatSubscriberId
        {
            get => _chatSubscriberId;
            set
            {
                if (_chatSubscriberId != value)
                {
                    _chatSubscriberId = value;
                    // This needs MyInteractiveBoard and OtherInteractiveBoards to exist already,
                    // which is why Initialize creates them before it assigns TerminalInfo.
                    MyInteractiveBoard.UpdateLocalData(string.Empty);

                    OtherInteractiveBoards.Clear();

                    List<MeetingMemberInfo> meetingMembers = _meetingLiveManager.ConsultationInfo.MeetingMemberInfos;
                    if (meetingMembers != null)
                    {
                        foreach (MeetingMemberInfo member in meetingMembers)
                        {
                            InteractiveBoardInfo interactiveBoardInfo = _chatLiveManager.GetInteractiveBoardInfo(member.Id, ChatSubscriberId);
                            if (interactiveBoardInfo != null)
                            {
                                OtherInteractiveBoards.Add(new InteractiveBoardViewModel(interactiveBoardInfo.SubscriberId, interactiveBoardInfo.JsonData));
                            }
                        }
                    }
                }
            }
        }

        public InteractiveBoardViewModel MyInteractiveBoard { get; set; }
        public ObservableCollection<InteractiveBoardViewModel> OtherInteractiveBoards { get; set; }

        public LocalChatTable CurrentChatTable { get; set; }

        public ButtonCommand ClearMyInteractiveBoard { get; set; }

        //BigTerminalPlayerViewModel 会用到 MeetingTerminalViewModel.TerminalInfo 这个属性，
        //然后这个属性可能为null，所以有了_consultationInfo
        private ConsultationInfo _consultationInfo;
        /// <summary>
        /// The managers are fetched before Initialize because Initialize and the setters it
        /// triggers use all three of them.
        /// </summary>
        public MeetingTerminalViewModel(ConsultationInfo consultationInfo)
        {
            _consultationInfo = consultationInfo;

            _chatLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();
            _meetingLiveManager = AppManager.Instance.GetManager<IMeetingLiveManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();

            Initialize();
        }

        //to fix the server not sending "InteractiveBoard" and send MeetMemberNofication
        //in some case the "InteractiveBoard" will not send.
        //For example, patient, patient's relation, and assistant to the clinician. and clinician will socket disconnect
        public virtual void Init(string listenerId)
        {
            // Replaces the consultation captured at construction with the meeting manager's
            // current one, then rechecks the whiteboard rights for it.
            _consultationInfo = _meetingLiveManager.ConsultationInfo;
            ControlWhiteBoardRelevant();
        }



        /// <summary>
        /// The order matters: the provider is cached before TerminalInfo is assigned so the first
        /// IsLive change can attach its handlers, and the boards are created before
        /// ChatSubscriberId is set.
        /// </summary>
        protected void Initialize()
        {
            _meetingLiveVideoProvider = _meetingLiveManager.MeetingLiveVideoProvider;

            _meetingLiveManager.RequestOpenTerminalSucceed += OnRequestOpenTerminalSucceed;

            _meetingLiveManager.MeetingInitiator.AcceptMeetingNotificationArrived += OnConnected;//开始会议 统一入口-inside recipient

            _meetingLiveManager.MeetingRecipient.StartMeetingNotificationArrived += OnStartMeetingNotificationArrived;//开始会议 统一入口- outside recipient

            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            MyInteractiveBoard = new InteractiveBoardViewModel(_vCloudClientManager.Account.AccountId, string.Empty);
            MyInteractiveBoard.JsonDataChanged += MyInteractiveBoard_JsonDataChanged;


            OtherInteractiveBoards = new ObservableCollection<InteractiveBoardViewModel>();
            _chatLiveManager.InteractiveBoardInfoArrived += OnInteractiveBoardInfoArrived;
            _chatLiveManager.ClearInteractiveBoardArrived += OnClearInteractiveBoardArrived;

            TerminalInfo = _meetingLiveManager.ConsultationInfo?.TerminalInfo;

            ClearMyInteractiveBoard = new ButtonCommand(OnClearMyInteractiveBoard, "");

            // ControlWhiteBoardRelevant reads _consultationInfo, so a null consultation is
            // rejected here, before that call.
            if (_consultationInfo == null)
            {
                throw new InvalidOperationException("consultationInfo is null");
            }
            
            ControlWhiteBoardRelevant();

        }

        /// <summary>
        /// Control the interactive board whether to show
        /// The Roles who have interactive board:Initiator, Recipient（without instant consultation）
        /// </summary>
        private void ControlWhiteBoardRelevant()
        {
            // Looks up the current account among the meeting members. If it is not found, the
            // visibility is logged and left unchanged.
            MeetingMemberInfo me = _consultationInfo.MeetingMemberInfos.FirstOrDefault(f => f.Id == _vCloudClientManager.Account.AccountId);

            if (me == null)
            {
                Logger.WriteLineError("Can not find self in chat members, user id is " +
                    _vCloudClientManager.Account.AccountId);
                return;
            }

            // Only an Initiator or a Recipient in a call that is not instant keeps a board. For
            // example, a Recipient in an instant call falls through, and the board is hidden.
            if (me.RoleType == MeetingRoleType.Initiator || me.RoleType == MeetingRoleType.Recipient)
            {
                if (!_consultationInfo.IsInstantCall)
                {
                    IsShowMyInteractiveBoard = true;
                    return;
                }
            }

            Logger.WriteLineError("Current use don't have the board right, id is " +
                        _vCloudClientManager.Account.AccountId + $"Role is {me.RoleType}, is instant call：{_consultationInfo.IsInstantCall} ");

            MyInteractiveBoard.IsVisible = false;
            IsShowMyInteractiveBoard = false;

        }

        private void OnStartMeetingNotificationArrived(object sender, ConsultationInfo e)
        {
            //这里与BigTerminalPlayer 事件更新会有一个时间差，这应该是server那边给出的时间差造成的
            //为了确保数据一致性，服务器会给把  TerminalInfo 会给第二个StartMeetingNotification中给出
            TerminalInfo = e.TerminalInfo;
        }
        private void OnClearMyInteractiveBoard(object obj)
        {
            MyInteractiveBoard.JsonData = string.Empty;
        }

        /// <summary>
        /// A clear only applies to the boards of the current terminal. It is applied locally and
        /// nothing is sent back.
        /// </summary>
        private void OnClearInteractiveBoardArrived(object sender, string e)
        {
            if (e == ChatSubscriberId)
            {
                MyInteractiveBoard.UpdateLocalData(string.Empty);
                OtherInteractiveBoards?.Clear();
            }
        }

        /// <summary>
        /// Every change to the own board is pushed to the meeting members right away.
        /// </summary>
        private void MyInteractiveBoard_JsonDataChanged(object sender, string e)
        {
            SendMyInteractiveBoardData(e);
        }

        /// <summary>
        /// Data for another terminal's boards is ignored. Data for the current one updates the
        /// board with the matching user id or adds a new one; both changes run on the main
        /// dispatcher.
        /// </summary>
        private void OnInteractiveBoardInfoArrived(object sender, InteractiveBoardInfo e)
        {
            if (e.ChatSubscriberId == ChatSubscriberId)
            {
                InteractiveBoardViewModel interactiveBoard = OtherInteractiveBoards.FirstOrDefault(x => x.UserId == e.SubscriberId);
                if (interactiveBoard != null)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        interactiveBoard.JsonData = e.JsonData;
                    });
                }
                else
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        OtherInteractiveBoards.Add(new InteractiveBoardViewModel(e.SubscriberId, e.JsonData));
                    }
                    );
                }
            }
        }

        /// <summary>
        /// When a meeting is accepted, the terminal is read again from the manager's current
        /// consultation, which may set or clear it.
        /// </summary>
        private void OnConnected(object sender, AcceptMeetingNotification e)
        {
            TerminalInfo = _meetingLiveManager.ConsultationInfo?.TerminalInfo;
        }


        private void OnRequestOpenTerminalSucceed(object sender, OpenTerminalSuccessParameter e)
        {
            TerminalInfo = e.TerminalInfo;
        }

        private void OnTerminalFrameDataReceived(object sender, VideoFrameData e)
        {
            TerminalFrameDataReceived?.Invoke(sender, e);
        }

        /// <summary>
        /// This does nothing while the provider is null. Each handler added here is removed again
        /// by OnLiveChanging, and the IsLive setter calls the pair in that order, so the handlers
        /// are not added twice.
        /// </summary>
        protected virtual void OnLiveChanged()
        {
            if (_meetingLiveVideoProvider != null)
            {
                _meetingLiveManager.MeetingInitiator.AcceptMeetingNotificationArrived += OnAcceptMeetingNotificationArrived;
                _meetingLiveManager.MeetingRecipient.MeetingMemberNotificationArrived += OnMeetingMemberNotificationArrived;
                //Provider的通知
                _meetingLiveVideoProvider.TerminalLiveStatusChanged += OnTerminalLiveStatusChanged;
                _meetingLiveVideoProvider.CameraLiveStatusChanged += OnCameraLiveStatusChanged;
                _meetingLiveVideoProvider.TerminalRefreshCaseHappened += OnTerminalRefreshCaseHappened;
                //VideoClientChannelManager的通知
                _meetingLiveVideoProvider.TerminalImageFrameArrived += OnTerminalFrameDataReceived;
                _meetingLiveVideoProvider.TerminalCameraFrameArrived += OnCameraFrameDataReceived;
            }
        }

        /// <summary>
        /// Sends the current own board again to the member list so it can be resent after these
        /// meeting notifications arrive.
        /// </summary>
        private void OnAcceptMeetingNotificationArrived(object sender, AcceptMeetingNotification e)
        {
            SendMyInteractiveBoardData(MyInteractiveBoard.JsonData);
        }

        private void OnMeetingMemberNotificationArrived(object sender, MeetingMemberNotification e)
        {
            SendMyInteractiveBoardData(MyInteractiveBoard.JsonData);
        }

        /// <summary>
        /// The recipients are all member ids in the manager's current consultation. Nothing is sent
        /// when that list is null or empty.
        /// </summary>
        private void SendMyInteractiveBoardData(string jsonData)
        {
            List<MeetingMemberInfo> meetingMemberInfos = _meetingLiveManager.ConsultationInfo?.MeetingMemberInfos;
            if (meetingMemberInfos != null && meetingMemberInfos.Any())
            {
                SendInteractiveBoardData data = new SendInteractiveBoardData
                {
                    UserIds = meetingMemberInfos.Select(x => x.Id).ToList(),
                    ChatSubscriberId = ChatSubscriberId,
                    JsonData = jsonData,
                };

                _chatLiveManager.SendMyInteractiveBoardData(data);
            }
        }

        /// <summary>
        /// The event is raised on the caller's thread first; the bound status property is then set
        /// on the main dispatcher.
        /// </summary>
        private void OnCameraLiveStatusChanged(object sender, LiveStatusData e)
        {
            CameraLiveStatusChanged?.Invoke(sender, e);

            _platformManager.MainDispatcher.Invoke(() =>
            {
                CameraVideoStatus = e.Status;
            });

        }

        private void OnTerminalLiveStatusChanged(object sender, LiveStatusData e)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                TerminalVideoStatus = e.Status;
            });
        }

        /// <summary>
        /// ImageTimeoutDuringLiving retries the live stream and, for a non-null result, raises
        /// TerminalInfoChangedWhileLiving and stops. Success or StartLiving hides the refresh
        /// button. Any other status, including TerminalIsOffline, which also shows a hint, shows
        /// the button only while a meeting is running.
        /// </summary>
        private void OnTerminalRefreshCaseHappened(object sender, RefreshStatus e)
        {
            IUIManager uiManager = AppManager.Instance.GetManager<IUIManager>();

            if (e == RefreshStatus.ImageTimeoutDuringLiving)
            {
                TerminalInfo terminalInfo = RefreshTerminalLive();
                if (terminalInfo != null)
                {
                    TerminalInfoChangedWhileLiving?.Invoke(this, terminalInfo);
                    return;
                }
            }

            if (e == RefreshStatus.TerminalIsOffline)
            {
                uiManager.ShowHintMessage(e.ToString());
            }

            if (e == RefreshStatus.Success || e == RefreshStatus.StartLiving)
            {
                IsTerminalRefreshVisible = false;
            }
            else if (_meetingLiveManager.IsMeeting)
            {
                IsTerminalRefreshVisible = true;
            }
        }

        /// <summary>
        /// Clear the terminal info
        /// </summary>
        public void ClearTerminalInfo()
        {
            TerminalInfo = null;
            IsTerminalRefreshVisible = false;
        }

        /// <summary>
        /// Copies five fields of the current terminal, clears the terminal on the main dispatcher,
        /// and asks the meeting manager to open the copy again. It returns null when there is no
        /// terminal or when an exception occurs.
        /// </summary>
        public TerminalInfo RefreshTerminalLive(bool isManuallyRetry = false)
        {
            try
            {
                if (_terminalInfo == null)
                {
                    Logger.WriteLineInfo("MeetingTerminalViewModel RefreshTerminalLive _terminalInfo == null");
                    return null;
                }
                Logger.WriteLineInfo("MeetingTerminalViewModel RefreshTerminalLive start");
                TerminalInfo terminalInfo = new TerminalInfo
                {
                    Id = _terminalInfo.Id,
                    Description = _terminalInfo.Description,
                    TerminalLiveEnabled = _terminalInfo.TerminalLiveEnabled,
                    CameraLiveEnabled = _terminalInfo.CameraLiveEnabled,
                    TerminalLiveProtocol = _terminalInfo.TerminalLiveProtocol
                };

                _platformManager.MainDispatcher.Invoke(() =>
                {
                    ClearTerminalInfo();
                });

                var resultStatus = _meetingLiveManager.RetryOpenTerminal(terminalInfo,false);
                // On failure the user sees the status as a hint, except for a status equal to -1
                // cast to LiveStates, which is only logged. In both cases the refresh button is
                // shown.
                if (resultStatus != LiveStates.Success)
                {
                    _platformManager.MainDispatcher.Invoke(() =>{
                        if (resultStatus != (LiveStates) (-1))
                        {
                            _uiManager.ShowHintMessage(resultStatus.ToString());
                        }
                        else
                        {
                            Logger.WriteLineError("RetryOpenTerminal-resultStatus:" + resultStatus.ToString());
                        }

                        IsTerminalRefreshVisible = true;
                    });
                    // The copy is written to the field directly, not through the setter, so IsLive
                    // stays false and ChatSubscriberId is unchanged. A failed retry still returns
                    // this non-null copy, so OnTerminalRefreshCaseHappened treats it as a result.
                    _terminalInfo = terminalInfo;
                    return terminalInfo;
                }
                //开启成功的回调
                {
                    // On success the terminal comes from the consultation while a meeting is
                    // running, and otherwise from the provider's currently living terminal.
                    if (_meetingLiveManager.IsMeeting)
                    {
                        return _meetingLiveManager.ConsultationInfo.TerminalInfo;
                    }
                    else
                    {
                        return _meetingLiveManager.MeetingLiveVideoProvider.GetCurrentLivingTerminalInfo();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Exception happened while retry {e}");
                return null;
            }
        }
        public bool IsTerminalRefreshVisible
        {
            get => _isTerminalRefreshVisible;
            set
            {
                if (_isTerminalRefreshVisible != value)
                {
                    _isTerminalRefreshVisible = value;
                    OnPropertyChanged(()=>IsTerminalRefreshVisible);
                }
            }
        }
        public bool IsAppointment { get; set; }
        public bool IsFenPing { get; set; } = false;

        #region Live process 
        /// <summary>
        /// Removes exactly the handlers that OnLiveChanged adds, and only when the provider is
        /// non-null. DoDispose also calls it for cleanup.
        /// </summary>
        protected virtual void OnLiveChanging()
        {
            if (_meetingLiveVideoProvider != null)
            {
                _meetingLiveVideoProvider.TerminalImageFrameArrived -= OnTerminalFrameDataReceived;
                _meetingLiveVideoProvider.TerminalCameraFrameArrived -= OnCameraFrameDataReceived;
                _meetingLiveVideoProvider.TerminalLiveStatusChanged -= OnTerminalLiveStatusChanged;
                _meetingLiveVideoProvider.CameraLiveStatusChanged -= OnCameraLiveStatusChanged;
                _meetingLiveVideoProvider.TerminalRefreshCaseHappened -= OnTerminalRefreshCaseHappened;

                // 注销各种通知
                _meetingLiveManager.MeetingInitiator.AcceptMeetingNotificationArrived -= OnAcceptMeetingNotificationArrived;
                _meetingLiveManager.MeetingRecipient.MeetingMemberNotificationArrived -= OnMeetingMemberNotificationArrived;
            }
        }
        #endregion
        private void OnCameraFrameDataReceived(object sender, VideoFrameData e)
        {
            CameraFrameDataReceived?.Invoke(sender, e);
        }

        protected override void DoDispose()
        {
            // Removes the handlers attached in Initialize and those attached by OnLiveChanged.
            OnLiveChanging();
            _meetingLiveManager.RequestOpenTerminalSucceed -= OnRequestOpenTerminalSucceed;

            _chatLiveManager.InteractiveBoardInfoArrived -= OnInteractiveBoardInfoArrived;
            _chatLiveManager.ClearInteractiveBoardArrived -= OnClearInteractiveBoardArrived;

            _meetingLiveManager.MeetingInitiator.AcceptMeetingNotificationArrived -= OnConnected;

            _meetingLiveManager.MeetingRecipient.StartMeetingNotificationArrived -= OnStartMeetingNotificationArrived;

            base.DoDispose();
        }

        /// <summary>
        /// Other members are told only when there is something to clear, meaning the own board has
        /// data or other boards exist, and a member list is present. The local boards and the chat
        /// manager's stored boards are cleared in every case.
        /// </summary>
        public void ClearInteractiveBoard(bool isNotifyOthers = true)
        {
            
            if (isNotifyOthers)
            {
                List<MeetingMemberInfo> meetingMemberInfos = _meetingLiveManager.ConsultationInfo.MeetingMemberInfos;
                if (meetingMemberInfos != null &&
                    (!string.IsNullOrEmpty(MyInteractiveBoard.JsonData) ||
                    (OtherInteractiveBoards != null && OtherInteractiveBoards.Any())))
                {
                    ClearInteractiveBoardData data = new ClearInteractiveBoardData
                    {
                        UserIds = meetingMemberInfos.Select(x => x.Id).ToList(),
                        ChatSubscriberId = ChatSubscriberId,
                    };
                    _chatLiveManager.ClearInteractiveBoardData(data);
                }
            }
            MyInteractiveBoard.UpdateLocalData(string.Empty);
            OtherInteractiveBoards?.Clear();
            _chatLiveManager.InteractiveBoards?.Clear();

        }

        /// <summary>
        /// When the view is hidden, a change notification for IsLive is raised again without
        /// changing the value, so bindings read it again.
        /// </summary>
        protected override void OnIsVisible()
        {
            base.OnIsVisible();
            if (!IsVisible)
            {
                OnPropertyChanged(() => IsLive);
            }
        }

        public void UpdataMuteVideoStatus()
        {
        }
    }
}
