/*
 * Runs the client side of a small-class training meeting: creating or entering a room, keeping its
 * participant list, starting and stopping screen or terminal shares, and hanging up. Each request
 * goes to the Training service taken from the vCloud client manager. Create and enter results pass
 * through CreateRtcMeetingRoom, which merges members, picks the current sharer and starts live
 * video through SmallCourseLiveVideoProvider. Server notifications for shares, member changes and
 * hangups are handled in the constructor-wired handlers and update the same shared state: RoomId,
 * the participant list and CurrentShareMember. A single TerminalLiveStatusWatcher is restarted
 * whenever a share begins and is fed on every terminal frame, and its refresh outcomes become
 * TerminalRefreshCaseHappened or OnManualRetry events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Live;
using RefreshStatus = Alsaren.vCloud.Common.Client.Managers.Community.RefreshStatus;
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.vCloud.Protocol.Messages.Client.Live;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    /// <summary>
    /// All collaborators are fetched from AppManager in the constructor, so the vCloud client,
    /// account and UI managers must already be registered when this manager is created.
    /// </summary>
    public class SmallClassTrainingManager : ClientManager, ISmallClassTrainingManager
    {
        #region Field
        private readonly IvCloudClientManager _vCloudClientManager;

        private readonly IAccountManager _accountManager;

        private readonly IUIManager _uIManager;

        /// <summary>
        /// Set by the first terminal frame after a pull starts, so the watcher restart and the
        /// success event happen once per pull rather than on every frame; only a Fail refresh
        /// outcome clears it again.
        /// </summary>
        private bool IsPulling;

        /// <summary>
        /// Every add in this class first checks for an existing entry with the same Id, so ids stay
        /// unique; the list is cleared on hangup and on exit.
        /// </summary>
        private NotificationList<ParticipantMember> _participantMembers;

        /// <summary>
        /// Created once and reused for every share through Stop and Start; its RefreshCaseHappened
        /// subscription is added in ResetTheTerminalLiveStatusWatcher and removed on each teardown
        /// path.
        /// </summary>
        private TerminalLiveStatusWatcher _terminalLiveStatusWatcher;
        #endregion

        #region Property
        public ITraining Training { get; }

        public SmallCourseLiveVideoProvider SmallCourseLiveVideoProvider { get; }

        /// <summary>
        /// Set by the create and enter calls before the server request; share and member
        /// notifications are applied only when their RoomId equals this value.
        /// </summary>
        public string RoomId { get; set; }

        public IntPtr CurrentConferenceWindowHandle { get; set; }

        public LiveProtocol LiveProtocol { get; set; }

        /// <summary>
        /// Copied, together with AppId, from a successful live result and passed to
        /// StartCourseLive.
        /// </summary>
        public int IntegerRoomId { get; set; }

        /// <summary>
        /// The code here only reads this; its ScreenChannel.PullUrl is used when a presenter's
        /// screen share starts, so it must be set before such a share is handled.
        /// </summary>
        public LocalCourse CurrentCourse { get; set; }

        public int AppId { get; set; }

        public NotificationList<ParticipantMember> ParticipantMembers
        {
            get
            {
                return _participantMembers;
            }
        }

        /// <summary>
        /// Null when nobody is sharing. When it holds an entry from the participant list, setting
        /// its TrainingTerminal also changes that list entry.
        /// </summary>
        public ParticipantMember CurrentShareMember { get; set; }

        public string TerminalId { get; set; }
        #endregion

        #region Event
        public event EventHandler<VideoFrameData> TerminalVideoFrameArrived;

        public event EventHandler<VideoFrameData> RemoteVideoFrameDataArrived;

        public event EventHandler<CollectionChangedArgs<ParticipantMember>> ParticipantMemberChanged;

        public event EventHandler<ParticipantMember> ParticipantMemberInfoUpdate;

        /// <summary>
        /// The argument is true when the hangup came from the ten-second network wait and false
        /// when the server sent it.
        /// </summary>
        public event EventHandler<bool> MeetingHangupNotificationArrived;

        /// <summary>
        /// Raised with true when terminal frames start arriving or a refresh succeeds, and with
        /// false after an image timeout during live playback.
        /// </summary>
        public event EventHandler<bool> TerminalRefreshCaseHappened;

        public event EventHandler<bool> IsSharing;

        public event EventHandler AccountRelogin;

        /// <summary>
        /// Raised when a terminal refresh fails or a retry request is rejected, so a listener can
        /// offer the user a manual retry that calls OnRetry.
        /// </summary>
        public event Action OnManualRetry;

        public event EventHandler<bool> ShareScreenHandler;

        public event EventHandler<bool> OnChangeStateMeetingScreenWindow;
        #endregion


        /// <summary>
        /// Gate for the network-loss wait: cleared while a wait is running so that further relogin
        /// signals start no second wait, and set again after reconnecting or a completed relogin.
        /// </summary>
        private bool IsWaiting = true;

        public SmallClassTrainingManager()
        {
            // The vCloud client manager is fetched first because the Training service used by
            // every request comes from it.
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _uIManager = AppManager.Instance.GetManager<IUIManager>();
            Training = _vCloudClientManager.Training;
            Training.TrainingMeetingShareViewNotificationArrived += OnTrainingMeetingShareViewNotificationArrived;
            Training.TrainingMeetingChangedNotificationArrived += OnTrainingMeetingChangedNotificationArrived;
            Training.MeetingHangupNotificationArrived += OnMeetingHangupNotificationArrived;
            Training.TerminalStateChanged += OnTerminalStateChanged;
            // The list is given OnParticipantMemberChanged as its callback, which forwards every
            // list change to ParticipantMemberChanged subscribers.
            _participantMembers = new NotificationList<ParticipantMember>(OnParticipantMemberChanged, 4);

            SmallCourseLiveVideoProvider = new SmallCourseLiveVideoProvider();
            SmallCourseLiveVideoProvider.VideoFrameDataArrived += OnVideoFrameDataArrived;
            SmallCourseLiveVideoProvider.ScreenOrTerminalVideoScreenFrameArrived += OnScreenOrTerminalVideoScreenFrameArrived;
            // The watcher is built here but not started; it runs only once a share begins.
            _terminalLiveStatusWatcher = new TerminalLiveStatusWatcher(FeatureSource.Training);
            _vCloudClientManager.AccountRelogining += OnAccountRelogining;
            _vCloudClientManager.AccountRelogin += OnAccountRelogin;
        }

        private void OnTerminalStateChanged(object sender, LiveStates e)
        {
            // Whatever state is reported, the terminal video is re-entered with the current
            // sharer's terminal; with no sharer, null is passed.
            SmallCourseLiveVideoProvider.TerminalEnter(CurrentShareMember?.TrainingTerminal);
        }

        public void SetShareScreenHandler(bool e)
        {
            ShareScreenHandler?.Invoke(this,e);
        }

        public void ChangeStateMeetingScreenWindow(bool isShow)
        {
            OnChangeStateMeetingScreenWindow?.Invoke(this,isShow);
        }

        /// <summary>
        /// Re-arms the network wait. Outside a meeting (empty participant list, also after a hangup
        /// cleared it) the relogin is passed on to AccountRelogin listeners; inside a meeting it is
        /// absorbed.
        /// </summary>
        private void OnAccountRelogin(object sender, EventArgs e)
        {
            IsWaiting = true;
            if (_participantMembers.Count == 0)
            {
                AccountRelogin?.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Applies only while in a meeting. For example, a network drop with three participants
        /// clears IsWaiting, waits ten seconds, and then either hangs up with IsNetException true
        /// if still disconnected or re-arms the gate if the connection came back.
        /// </summary>
        private async void OnAccountRelogining(object sender, EventArgs e)
        {
            if (_participantMembers.Count != 0 && IsWaiting)
            {
                IsWaiting = false;
                Logger.WriteLineInfo("Network down, need to wait for 10s.");
                // The wait blocks a thread-pool thread, so MeetingHangup and the events it raises
                // run on that background thread rather than on the caller's thread.
                await Task.Run(() => 
                {
                    System.Threading.Thread.Sleep(10000);
                    if (!_vCloudClientManager.IsConnected)
                    {
                        MeetingHangup(true);
                    }
                    else
                    {
                        IsWaiting = true;
                    }
                });
            }
        }


        /// <summary>
        /// Each call adds one RefreshCaseHappened handler, which the teardown paths (share stop,
        /// sharer leaving, hangup, joining with no sharer, own terminal share stop) remove again
        /// with -=, so calls here need a matching teardown.
        /// </summary>
        private void ResetTheTerminalLiveStatusWatcher(bool isStartTimeoutCheck = true, bool isAutoRefresh = false)
        {
            _terminalLiveStatusWatcher.RefreshCaseHappened += OnRefreshCaseHappened;

            if (isStartTimeoutCheck)
            {
                _terminalLiveStatusWatcher.Start();
            }
        }

        /// <summary>
        /// Maps watcher outcomes to events: Fail stops watching and asks for a manual retry; an
        /// image timeout restarts the watcher and reports false; Success reports true.
        /// </summary>
        private void OnRefreshCaseHappened(object sender, RefreshStatus e)
        {
            switch (e)
            {
                case RefreshStatus.Fail:
                    OnManualRetry?.Invoke();
                    _terminalLiveStatusWatcher.Stop();
                    // Clearing the flag lets the next terminal frame restart the watcher and raise
                    // the success event again.
                    IsPulling = false;
                    break;
                case RefreshStatus.ImageTimeoutDuringLiving:
                    _terminalLiveStatusWatcher.Stop();
                    // Restarted immediately so a later timeout during the same pull is detected
                    // again.
                    _terminalLiveStatusWatcher.Start(false);
                    TerminalRefreshCaseHappened?.Invoke(this, false);
                    break;
                case RefreshStatus.Success:
                    TerminalRefreshCaseHappened?.Invoke(this, true);
                    break;
            }
        }

        #region Private Method
        /// <summary>
        /// Repeats the terminal share request on behalf of the current sharer, using that member's
        /// id, name and role rather than the logged-in account. Being async void, any exception is
        /// only logged and never reaches the caller.
        /// </summary>
        public async void OnRetry()
        {
            try
            {
                Logger.WriteLineInfo("SmallClassTrainingManager OnRetry Start");
                if (CurrentShareMember != null && CurrentShareMember.TrainingTerminal != null)
                {
                    var result = await Training.TrainingMeetingShareViewAsync(TrainingShareStates.Start, TrainingShareType.Terminal, RoomId, CurrentShareMember.Id, CurrentShareMember.Name, CurrentShareMember.RoleType, LoginSource.Windows, CurrentShareMember.TrainingTerminal.Id);

                    if (result.State == LiveStates.Success)
                    {
                        // Only restarted here; the handler subscription from the original share is
                        // reused rather than added again.
                        _terminalLiveStatusWatcher.Start(); 
                        // Only RTMP terminals get fresh terminal info and a video exit and
                        // re-enter; for other protocols the running player is left as is.
                        if (CurrentShareMember.TrainingTerminal.TerminalLiveProtocol == LiveProtocol.Rtmp)
                        {
                            // If the result lists no terminal, the previous terminal info is kept
                            // and re-entered.
                            var terminals = result.LiveTerminals.FirstOrDefault();
                            if (terminals != null)
                            {
                                SetCurrentShareMemberTerminal(terminals);
                            }
                            this.SmallCourseLiveVideoProvider.TerminalExit();
                            
                            this.SmallCourseLiveVideoProvider.TerminalEnter(CurrentShareMember.TrainingTerminal);
                        }
                    }
                    else
                    {
                        OnManualRetry?.Invoke();
                        // Every failure raises OnManualRetry, but a UI hint is shown only for an
                        // offline cloud terminal, using the state name as the message key.
                        if (result.State == LiveStates.CloudTerminalOffline)
                        {
                            _uIManager.ShowHintMessage(result.State.ToString());
                        }
                        Logger.WriteLineInfo($"SmallClassTrainingManager OnRetry result.State:{result.State}");
                    }
                }
                else
                {
                    Logger.WriteLineInfo("SmallClassTrainingManager OnRetry There is no sharing currently");
                }

                Logger.WriteLineInfo("SmallClassTrainingManager OnRetry End");
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"SmallClassTrainingManager OnRetry error:{ex}");
            }
        }

        /// <summary>
        /// Frames from the screen or terminal stream pass through here before reaching
        /// TerminalVideoFrameArrived, so the watcher sees every frame.
        /// </summary>
        private void OnScreenOrTerminalVideoScreenFrameArrived(object sender, VideoFrameData e)
        {
            if (!IsPulling)
            {
                IsPulling = true;
                // Stop then Start restarts the watcher's timing from the first frame of this pull.
                _terminalLiveStatusWatcher.Stop();
                _terminalLiveStatusWatcher.Start();
                TerminalRefreshCaseHappened?.Invoke(this, true);
            }

            // Every frame is reported to the watcher, including the first one after the restart
            // above.
            _terminalLiveStatusWatcher?.Watch();

            TerminalVideoFrameArrived?.Invoke(sender, e);
        }

        private void OnVideoFrameDataArrived(object sender, VideoFrameData e)
        {
            RemoteVideoFrameDataArrived?.Invoke(sender, e);
        }

        private void OnParticipantMemberChanged(object sender, CollectionChangedArgs<ParticipantMember> e)
        {
            ParticipantMemberChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Only notifications for this room are applied. While someone shares, only Stop is handled
        /// and a repeated Start is logged and ignored; with no sharer, only Start is handled and
        /// only for a member already in the participant list.
        /// </summary>
        private void OnTrainingMeetingShareViewNotificationArrived(object sender, TrainingMeetingShareViewNotification e)
        {
            if (RoomId == e.RoomId)
            {
                Logger.WriteLineInfo($"SmallClassTrainingManager OnTrainingMeetingShareViewNotificationArrived   ShareStates:{e.ShareStates}  ShareStatesMemberId:{e.MemberId}  ShareStatesMemberName:{e.MemberName}");
                if (CurrentShareMember != null)
                {
                    if (e.ShareStates == TrainingShareStates.Stop)
                    {
                        CurrentShareMember = null;
                        IsSharing?.Invoke(this, false);
                        _terminalLiveStatusWatcher.Stop();
                        // Removes the handler added when the share began, keeping subscriptions
                        // balanced.
                        _terminalLiveStatusWatcher.RefreshCaseHappened -= OnRefreshCaseHappened;

                        SmallCourseLiveVideoProvider.SetTerminalId(string.Empty);
                        // The screen pull is stopped only when the ended share was a presenter's
                        // screen share, the same case that starts it below.
                        if (e.ShareType == TrainingShareType.Screen && e.RoleType == TrainningRoleTypeInChatting.Presenter)
                        {
                            SmallCourseLiveVideoProvider.SmartPlayerPullStop();
                        }
                    }
                    else
                    {
                        Logger.WriteLineInfo($"SmallClassTrainingManager OnTrainingMeetingShareViewNotificationArrived  Retry  ShareStates:{e.ShareStates}  ShareStatesMemberId:{e.MemberId}  ShareStatesMemberName:{e.MemberName}");
                        return;
                    }
                }
                else
                {
                    if (e.ShareStates == TrainingShareStates.Start)
                    {
                        // A start for a member not yet in the list is dropped, so member
                        // notifications must arrive before the share notification for it to take
                        // effect.
                        var member = _participantMembers.FirstOrDefault(f => f.Id == e.MemberId);
                        if (member != null)
                        {
                            CurrentShareMember = member;
                            if (e.ShareType == TrainingShareType.Terminal)
                            {
                                // Only the first entry of LiveTerminals is used; if none is
                                // present, the member's previous TrainingTerminal value is what
                                // TerminalEnter receives.
                                var terminal = e.LiveTerminals.FirstOrDefault();
                                if (terminal != null)
                                {
                                    SetCurrentShareMemberTerminal(terminal);
                                }
                                SmallCourseLiveVideoProvider.TerminalEnter(CurrentShareMember.TrainingTerminal);
                            }
                            else
                            {
                                // Clearing the terminal keeps stale terminal info from being used
                                // for a screen share.
                                CurrentShareMember.TrainingTerminal = null;
                                if (e.RoleType == TrainningRoleTypeInChatting.Presenter)
                                {
                                    SmallCourseLiveVideoProvider.SmartPlayerPullStart(CurrentCourse.ScreenChannel.PullUrl);
                                }
                            }
                            IsSharing?.Invoke(this, true);
                            // The watcher is started for both terminal and screen shares here.
                            ResetTheTerminalLiveStatusWatcher();
                        }
                    }
                }
            }
        }

        public bool IsMyShare()
        {
            // Compares the logged-in account id with the sharer's id; with no sharer the right
            // side is null.
            return _accountManager.CurrentAccountDetail.Id == CurrentShareMember?.Id;
        }

        private void OnTrainingMeetingChangedNotificationArrived(object sender, TrainingMeetingChangedNotification e)
        {
            // The logged counts are computed from all members in the message, before the room
            // check, so other rooms' notifications are logged too.
            Logger.WriteLineInfo($"SmallClassTrainingManager OnTrainingMeetingChangedNotificationArrived RoomId:{RoomId},e.RoomId:{e.RoomId},e.MemberAddCount:{e.Members.Where(f => f.OperationType == ClientMessageOperationType.Create)?.Count()},e.MemberDelete:{e.Members.Where(f => f.OperationType == ClientMessageOperationType.Delete)?.Count()},e.MemberUpdate:{e.Members.Where(f => f.OperationType == ClientMessageOperationType.Update)?.Count()}");
            if (e.RoomId == RoomId)
            {
                foreach (var member in e.Members)
                {
                    if (member.OperationType == ClientMessageOperationType.Create)
                    {
                        // A create for an id already in the list is skipped, so repeated
                        // notifications do not duplicate members.
                        if (_participantMembers.FirstOrDefault(f => f.Id == member.Id) == null)
                        {
                            ParticipantMember newMember = new ParticipantMember 
                            { 
                                Id = member.Id, 
                                Name = member.Name, 
                                UserSign = member.UserSign, 
                                RoleType = member.RoleType, 
                                PushLiveState = member.PushLiveState,
                                TrainingTerminalState = new TrainingTerminalState 
                                {
                                    MemberId = member.TrainingTerminalStatesMessage?.MemberId,
                                    TerminalLiveState = member.TrainingTerminalStatesMessage == null? LiveStates.CloudTerminalOffline: member.TrainingTerminalStatesMessage.TerminalLiveState,
                                    TerminalId = member.TrainingTerminalStatesMessage?.TerminalId
                                }
                            };
                            _participantMembers.Add(newMember);
                            Logger.WriteLineInfo("SmallClassTrainingManager OnTrainingMeetingChangedNotificationArrived   AddMemberId:" + newMember.Id + "   AddMemberName:" + newMember.Name);
                        }
                    }
                    else if (member.OperationType == ClientMessageOperationType.Delete)
                    {
                        var delMember = _participantMembers.FirstOrDefault(f => f.Id == member.Id);
                        if (delMember != null)
                        {
                            _participantMembers.Remove(delMember);

                            //上课过程中，如果正在分享的成员退出，则停止分享并关闭终端画面
                            if (delMember.Id == CurrentShareMember?.Id)
                            {
                                CurrentShareMember = null;
                                IsSharing?.Invoke(this, false);
                                _terminalLiveStatusWatcher.Stop();
                                _terminalLiveStatusWatcher.RefreshCaseHappened -= OnRefreshCaseHappened;
                                SmallCourseLiveVideoProvider.TerminalExit();
                            }

                            Logger.WriteLineInfo("SmallClassTrainingManager OnTrainingMeetingChangedNotificationArrived   DeleteMemberId:" + delMember.Id + "   DeleteMemberName:" + delMember.Name);
                        }
                    }
                    else if (member.OperationType == ClientMessageOperationType.Update)
                    {
                        var updateMember = _participantMembers.FirstOrDefault(f => f.Id == member.Id);
                        if (updateMember != null)
                        {
                            // An update changes only the camera push state and terminal state;
                            // name, role and the terminal state's MemberId keep their values from
                            // creation.
                            updateMember.PushLiveState = member.PushLiveState;
                            updateMember.TrainingTerminalState.TerminalId = member.TrainingTerminalStatesMessage?.TerminalId;
                            updateMember.TrainingTerminalState.TerminalLiveState = member.TrainingTerminalStatesMessage == null ? LiveStates.CloudTerminalOffline : member.TrainingTerminalStatesMessage.TerminalLiveState;
                            ParticipantMemberInfoUpdate?.Invoke(this, updateMember);
                        }
                    }
                }
            }
        }

        private void OnMeetingHangupNotificationArrived(object sender, MeetingHangupNotification e)
        {
            Logger.WriteLineInfo("SmallClassTrainingManager OnMeetingHangupNotificationArrived");
            // A server-sent hangup is never a network exception, hence false.
            MeetingHangup(false);
        }

        /// <summary>
        /// Shared teardown for server hangups and the network wait: video and screen pull stop, the
        /// list is cleared (raising ParticipantMemberChanged through the list callback), the sharer
        /// is dropped, the watcher is stopped and unsubscribed, and only then are listeners
        /// notified.
        /// </summary>
        public void MeetingHangup(bool IsNetException)
        {
            SmallCourseLiveVideoProvider.CloseSmallCourse();
            SmallCourseLiveVideoProvider.SmartPlayerPullStop();
            _participantMembers.Clear();
            CurrentShareMember = null;
            _terminalLiveStatusWatcher.Stop();
            _terminalLiveStatusWatcher.RefreshCaseHappened -= OnRefreshCaseHappened;
            MeetingHangupNotificationArrived?.Invoke(this, IsNetException);

        }

        /// <summary>
        /// Updates the logged-in member locally first so the UI reflects the change at once, then
        /// tells the server. A failed server call is only logged; the local values are not rolled
        /// back.
        /// </summary>
        public async void CameraOrTerminalChange(bool isOpenCamera, bool isExistTerminal, string terminalId)
        {
            Logger.WriteLineInfo($"SmallClassTrainingManager CameraOrTerminalChange isOpenCamera:{isOpenCamera}  isExistTerminal:{isExistTerminal}  terminalId:{terminalId}");
            var member = _participantMembers.FirstOrDefault(f => f.Id == _accountManager.CurrentAccountDetail.Id);
            if (member != null)
            {
                // For example, isOpenCamera false with isExistTerminal true gives PushLiveState
                // CameraOpenNotAllow and TerminalLiveState Success.
                member.PushLiveState = isOpenCamera ? LiveStates.Success : LiveStates.CameraOpenNotAllow;
                member.TrainingTerminalState.TerminalLiveState = isExistTerminal ? LiveStates.Success : LiveStates.CloudTerminalOffline;
                member.TrainingTerminalState.TerminalId = terminalId;
                ParticipantMemberInfoUpdate?.Invoke(this, member);
            }

            try
            {
                await Training.UpdateTrainingMeetingMemberDeviceStatesAsync(RoomId, _accountManager.CurrentAccountDetail.Id, isOpenCamera, isExistTerminal, terminalId);
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"SmallClassTrainingManager CameraOrTerminalChange error:{ex}");
            }
        }


        /// <summary>
        /// Shared by create and enter. A null or non-Success result changes nothing here, so
        /// IntegerRoomId, AppId and the list keep their previous values.
        /// </summary>
        private void CreateRtcMeetingRoom(TrainingMeetingLiveResult trainingMeetingLiveResult)
        {
            if (trainingMeetingLiveResult != null)
            {
                Logger.WriteLineInfo($"SmallClassTrainingManager CreateRtcMeetingRoom State:{trainingMeetingLiveResult.State},IntegerRoomId:{trainingMeetingLiveResult.IntegerRoomId},MemberCount:{trainingMeetingLiveResult.Members?.Count}");
                Logger.WriteLineInfo($"SmallClassTrainingManager CreateRtcMeetingRoom _participantMembersCount:{_participantMembers.Count}.");
                if (trainingMeetingLiveResult.State == LiveStates.Success)
                {
                    IntegerRoomId = trainingMeetingLiveResult.IntegerRoomId;
                    AppId = trainingMeetingLiveResult.AppId;

                    List<TrainingMeetingMemberInfoMessage> members = trainingMeetingLiveResult.Members?.ToList();
                    if (members != null)
                    {
                        foreach (TrainingMeetingMemberInfoMessage member in members)
                        {
                            Logger.WriteLineInfo("SmallClassTrainingManager CreateRtcMeetingRoom member.Id:" + member.Id + "  member.Name:" + member.Name + " .");
                            // Members already in the list are kept as they are, and only a newly
                            // added member can be picked as sharer here.
                            if (_participantMembers.FirstOrDefault(f => f.Id == member.Id) == null)
                            {
                                ParticipantMember newMember = new ParticipantMember 
                                { 
                                    Id = member.Id, 
                                    Name = member.Name, 
                                    UserSign = member.UserSign, 
                                    RoleType = member.RoleType, 
                                    PushLiveState = member.PushLiveState, 
                                    TrainingTerminalState = new TrainingTerminalState 
                                    { 
                                        MemberId = member.TrainingTerminalStatesMessage?.MemberId,
                                        TerminalLiveState = member.TrainingTerminalStatesMessage == null ? LiveStates.CloudTerminalOffline : member.TrainingTerminalStatesMessage.TerminalLiveState, 
                                        TerminalId = member.TrainingTerminalStatesMessage?.TerminalId 
                                    } 
                                };
                                // The sharer is the new member whose id matches
                                // ShareInfo.CurrentMemberId while the share state is Start; its
                                // share type is stored so the branch below knows whether to show a
                                // terminal or a screen.
                                if (trainingMeetingLiveResult.ShareInfo != null && trainingMeetingLiveResult.ShareInfo.CurrentShareState == TrainingShareStates.Start
                                    && trainingMeetingLiveResult.ShareInfo.CurrentMemberId == member.Id)
                                {
                                    CurrentShareMember = newMember;
                                    CurrentShareMember.ShreType = trainingMeetingLiveResult.ShareInfo.CurrentShareType;

                                    var terminal = trainingMeetingLiveResult.ShareInfo.LiveTerminals.FirstOrDefault();
                                    if (terminal != null)
                                    {
                                        SetCurrentShareMemberTerminal(terminal);
                                    }
                                }
                                _participantMembers.Add(newMember);
                            }
                        }
                    }

                    // Sharing and non-sharing cases raise IsSharing with true or false
                    // respectively, so listeners always learn the share state after joining.
                    if (CurrentShareMember != null)
                    {
                        Logger.WriteLineInfo("SmallClassTrainingManager CreateRtcMeetingRoom CurrentShareMember.Id:" + CurrentShareMember.Id + "  CurrentShareMember.Name:" + CurrentShareMember.Name + " .");
                        IsSharing?.Invoke(this, true);
                        ResetTheTerminalLiveStatusWatcher();
                        if (CurrentShareMember.ShreType == TrainingShareType.Terminal)
                        {
                            SmallCourseLiveVideoProvider.TerminalEnter(CurrentShareMember.TrainingTerminal);
                        }
                        else
                        {
                            // Same handling as a share start notification: screen shares drop
                            // terminal info, and only a presenter's screen is pulled from the
                            // course's screen channel.
                            CurrentShareMember.TrainingTerminal = null;
                            if (CurrentShareMember.RoleType == TrainningRoleTypeInChatting.Presenter)
                            {
                                SmallCourseLiveVideoProvider.SmartPlayerPullStart(CurrentCourse.ScreenChannel.PullUrl);
                            }
                        }
                    }
                    else
                    { 
                        // With no sharer the watcher is stopped and unsubscribed, and terminal
                        // video is exited in case a previous session left it running.
                        IsSharing?.Invoke(this, false);
                        _terminalLiveStatusWatcher.Stop();
                        _terminalLiveStatusWatcher.RefreshCaseHappened -= OnRefreshCaseHappened;
                        SmallCourseLiveVideoProvider.TerminalExit();
                    }
                    // Live video starts with the logged-in account's own member entry; if that
                    // account is not in the list, null is passed.
                    SmallCourseLiveVideoProvider.StartCourseLive(PushDataSourceType.Rtmp, _participantMembers.FirstOrDefault(f => f.Id == _accountManager.CurrentAccountDetail.Id), IntegerRoomId, AppId);
                }
            }
        }

        /// <summary>
        /// Requires CurrentShareMember to be non-null. Copies the message into a new TerminalInfo,
        /// mapping the message's LiveProtocol to TerminalLiveProtocol, so later changes to the
        /// message do not affect the stored terminal.
        /// </summary>
        private void SetCurrentShareMemberTerminal(LiveTerminalInfoMessage trainingTerminal)
        {
            CurrentShareMember.TrainingTerminal = new TerminalInfo
            {
                Id = trainingTerminal.Id,
                State = trainingTerminal.State,
                OperationType = trainingTerminal.OperationType,
                TerminalLiveEnabled = trainingTerminal.TerminalLiveEnabled,
                CameraLiveEnabled = trainingTerminal.CameraLiveEnabled,
                IsMergeChannel = trainingTerminal.IsMergeChannel,
                TerminalWidth = trainingTerminal.TerminalWidth,
                TerminalHeight = trainingTerminal.TerminalHeight,
                TerminalUrl = trainingTerminal.TerminalUrl,
                CameraWidth = trainingTerminal.CameraWidth,
                CameraHeight = trainingTerminal.CameraHeight,
                CameraUrl = trainingTerminal.CameraUrl,
                TerminalLiveProtocol = trainingTerminal.LiveProtocol,
                IntegerRoomId = trainingTerminal.IntegerRoomId,
                TerminalIntegerRoomId = trainingTerminal.TerminalIntegerRoomId
            };
        }
        #endregion

        #region Public Method

        /// <summary>
        /// 创建在线培训会议房间
        /// </summary>
        /// <param name="courseId">课程id</param>
        /// <param name="isOpenCamera">是否开启摄像头</param>
        /// <returns></returns>
        public async Task<bool> CreateTrainingMeetingRoomAsync(string courseId, bool isOpenCamera)
        {
            // RoomId is set before the await so that notifications for this room arriving during
            // the request already match.
            Logger.WriteLineInfo($"SmallClassTrainingManager CreateTrainingMeetingRoomAsync courseId:{courseId} .");
            RoomId = courseId;
            var trainingMeetingLiveResult = await Training.CreateTrainingMeetingRoomAsync(
                courseId,
                _accountManager.CurrentAccountDetail.Id,
                _accountManager.CurrentAccountDetail.Name,
                LoginSource.Windows,
                isOpenCamera);
            CreateRtcMeetingRoom(trainingMeetingLiveResult);
            // True only when the service returned a result with state Success; a null result gives
            // false.
            if(trainingMeetingLiveResult != null && trainingMeetingLiveResult.State == LiveStates.Success)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 加入培训会议
        /// </summary>
        /// <param name="roomId">课程id</param>
        /// <param name="courseRole">课程角色</param>
        /// <param name="isOpenCamera">是否开启摄像头</param>
        /// <returns></returns>
        public async Task<bool> EnterTrainingMeetingRoomAsync(string roomId, CourseRole courseRole, bool isOpenCamera)
        {
            Logger.WriteLineInfo($"SmallClassTrainingManager CreateTrainingMeetingRoomAsync roomId:{roomId}  courseRole:{courseRole}.");
            // Set before the request for the same reason as in the create call.
            RoomId = roomId;
            var trainingMeetingLiveResult = await Training.EnterTrainingMeetingRoomAsync(roomId,
                _accountManager.CurrentAccountDetail.Id,
                _accountManager.CurrentAccountDetail.Name,
                LoginSource.Windows,
                courseRole == CourseRole.Assistant ? TrainningRoleTypeInChatting.Presenter : TrainningRoleTypeInChatting.VideoCast,
                isOpenCamera);

            CreateRtcMeetingRoom(trainingMeetingLiveResult);

            if (trainingMeetingLiveResult != null && trainingMeetingLiveResult.State == LiveStates.Success)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 退出培训会议
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="courseRole">课程角色</param>
        /// <param name="forceClosed">是否强制退出</param>
        /// <returns></returns>
        public async Task<bool> ExitTrainingMeetingAsync(string roomId, CourseRole courseRole, bool forceClosed)
        {
            Logger.WriteLineInfo($"SmallClassTrainingManager ExitTrainingMeetingAsync roomId:{roomId}  courseRole:{courseRole}  forceClosed:{forceClosed}.");
            // Local state is cleared before the server is told, so it is already gone whatever the
            // exit call returns.
            SmallCourseLiveVideoProvider.CloseSmallCourse();
            _participantMembers.Clear();
            CurrentShareMember = null;
            return await Training.ExitTrainingMeetingAsync(
                roomId,
                _accountManager.CurrentAccountDetail.Id,
                _accountManager.CurrentAccountDetail.Name,
                LoginSource.Windows,
                courseRole == CourseRole.Assistant? TrainningRoleTypeInChatting.Presenter: TrainningRoleTypeInChatting.VideoCast,
                forceClosed
                );
        }

        /// <summary>
        /// 分享
        /// </summary>
        /// <param name="trainingShareStates">分享状态, 开始分享=0,停止分享=1</param>
        /// <param name="trainingShareType">分享类型，本地摄像头=0,智能终端=1</param>
        /// <param name="roomId">课程id</param>
        /// <param name="terminalId">终端id</param>
        /// <returns></returns>
        public async Task<LiveStates> TrainingMeetingShareViewAsync(TrainingShareStates trainingShareStates, TrainingShareType trainingShareType, string roomId, CourseRole courseRole, string terminalId)
        {
            Logger.WriteLineInfo($"SmallClassTrainingManager TrainingMeetingShareViewAsync trainingShareStates:{trainingShareStates}  trainingShareType:{trainingShareType}  roomId:{roomId}  courseRole:{courseRole}  terminalId:{terminalId}.");
            // The request always carries the logged-in account's id and name, so this method
            // starts or stops only the current user's own share.
            var trainingMeetingShareViewResult = await Training.TrainingMeetingShareViewAsync(
                trainingShareStates,
                trainingShareType,
                roomId,
                _accountManager.CurrentAccountDetail.Id,
                _accountManager.CurrentAccountDetail.Name,
                courseRole == CourseRole.Assistant ? TrainningRoleTypeInChatting.Presenter : TrainningRoleTypeInChatting.VideoCast,
                LoginSource.Windows,
                terminalId
                );

            if (trainingMeetingShareViewResult != null)
            {
                if (trainingMeetingShareViewResult.State == LiveStates.Success)
                {
                    if (trainingShareStates == TrainingShareStates.Start)
                    {
                        // On a successful start, the logged-in account's list entry becomes the
                        // sharer; if that account is not in the list, nothing local changes.
                        var shareMember = _participantMembers.FirstOrDefault(f => f.Id == _accountManager.CurrentAccountDetail.Id);
                        if (shareMember != null)
                        {
                            CurrentShareMember = shareMember;

                            // Terminal info is taken from the first returned terminal even for
                            // screen shares, and then cleared below in the screen branch.
                            var terminal = trainingMeetingShareViewResult.LiveTerminals.FirstOrDefault();
                            if (terminal != null)
                            {
                                SetCurrentShareMemberTerminal(terminal);
                            }
                            if (trainingShareType == TrainingShareType.Terminal)
                            {
                                SmallCourseLiveVideoProvider.TerminalEnter(CurrentShareMember.TrainingTerminal);
                                // The watcher is started only for terminal shares begun here.
                                ResetTheTerminalLiveStatusWatcher();
                            }
                            else
                            {
                                CurrentShareMember.TrainingTerminal = null;
                                // Assistants do not call ShareScreen here; for presenter screens
                                // the share notification handler starts the screen pull instead.
                                if (courseRole != CourseRole.Assistant)
                                {
                                    SmallCourseLiveVideoProvider.ShareScreen();
                                }
                            }
                        }
                    }
                    else
                    {
                        if (CurrentShareMember != null)
                        {
                            CurrentShareMember = null;
                        }

                        // Which teardown runs depends on the trainingShareType passed in, not on
                        // what the current share actually was.
                        if (trainingShareType == TrainingShareType.Terminal)
                        {
                            SmallCourseLiveVideoProvider.TerminalExit();
                            _terminalLiveStatusWatcher.Stop();
                            _terminalLiveStatusWatcher.RefreshCaseHappened -= OnRefreshCaseHappened;
                        }
                        else
                        {
                            SmallCourseLiveVideoProvider.EndShareScreen();
                        }
                    }
                }
                else
                {
                    // An Unknown state shows the generic ShareFail hint; any other failure shows
                    // its state name as the hint key.
                    if (trainingMeetingShareViewResult.State == LiveStates.Unknown)
                    {
                        _uIManager.ShowHintMessage("ShareFail");
                    }
                    else
                    {
                        _uIManager.ShowHintMessage(trainingMeetingShareViewResult.State.ToString());
                    }
                    Logger.WriteLineInfo($"SmallClassTrainingManager TrainingMeetingShareViewAsync result.State:{trainingMeetingShareViewResult.State}");
                }
                return trainingMeetingShareViewResult.State;
            }
            // When the service gives no result, -1 cast to LiveStates is returned and no hint is
            // shown.
            return unchecked((LiveStates)(-1));
        }

        /// <summary>
        /// 课程终止
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        public async Task<CourseResult> FinishCourseAsync(string courseId)
        {
            CourseResult result = await this.Training.FinishCourseAsync(courseId);
            // The course result is only logged; no local meeting state is changed here.
            Logger.WriteLineInfo("Finish Course:" + result.ToString());
            return result;
        }

        /// <summary>
        /// 终端类型
        /// </summary>
        public enum OsVer
        {
            Windows95 = 140,

            Windows98 = 1410,

            WindowsMe = 1490,

            WindowsNT35 = 230,

            WindowsNT40 = 240,

            Windows2000 = 250,

            WindowsXP = 251,

            Windows2003 = 252,

            WindowsVista = 260,

            Windows7 = 261,

            Windows10 = 262,

            Windows8 = 271
        }


        /// <summary>
        /// Returns the enum name for the running OS, or the number itself as text when no member
        /// matches, since ToString on an undefined enum value prints its digits. Any exception
        /// gives an empty string.
        /// </summary>
        public string GetOSVersion()
        {
            try
            {
                string sysDir = Environment.GetFolderPath(Environment.SpecialFolder.System);
                var os = Environment.OSVersion;
                var pid = os.Platform;
                var major = os.Version.Major;
                var minor = os.Version.Minor;
                // GetHashCode on an enum returns its underlying value, so Win32NT contributes 2
                // and Win32Windows 1. For example, version 4.10 on Win32Windows builds "1" + "4" +
                // "10" = "1410", which is Windows98.
                string osInfor = pid.GetHashCode().ToString() + major.ToString() + minor.ToString();
                // A value outside the enum, such as 2100 for version 10.0 on Win32NT, prints as
                // "2100".
                string currentVersion = ((OsVer)int.Parse(osInfor)).ToString();
                Logger.WriteLineInfo("GetVersion CurrentVersion:" + currentVersion + ",osInfor:" + osInfor);
                return currentVersion;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        #endregion
    }
}
