/*
 * Manages the live video chats of one training course for the local user, whose chat role is
 * worked out from the current course's role. Public methods send start, cancel, accept, reject,
 * push, kick and hang-up requests through the LiveTalking service of the client manager that the
 * constructor looks up, while the handlers it subscribes there react to server notifications. The
 * shared state is two dictionaries keyed by the remote user's id: chat records holding push and
 * pull URLs, and the video providers started from those records. Hand-raise requests from guests
 * go into a notifying member list whose changes are re-raised as StudentMemberChanged. For a
 * teacher, setting CurrentCourse creates or destroys the server room, and Dispose releases the
 * providers and unsubscribes every handler the constructor attached.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Log = Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Protocol.Messages.Live;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    public class TrainingChatRoom : IDisposable
    {

        /// <summary>
        /// Running video providers, keyed by the remote chat user's id. Each one is started with
        /// StartChatVideo from the matching chat record and is disposed before it is removed or
        /// replaced.
        /// </summary>
        private Dictionary<string, ChatLiveVideoProvider> _liveVideoProviders;
        private readonly IvCloudClientManager _vCloudClientManager;
        /// <summary>
        /// Chat records keyed by the remote user's id, which is the recipient when this side starts
        /// the chat and the initiator when a request arrives. A record can exist without a provider
        /// while a request is still pending.
        /// </summary>
        private Dictionary<string, TrainingCurrentChatInfo> _currentChatInfos;
        /// <summary>
        /// Guests who raised a hand. Every add or remove calls OnTrainingStudentMemeberChanged,
        /// which forwards the change to StudentMemberChanged.
        /// </summary>
        private NotificationList <TrainingMember> _trainingStudentMembers;
        /// <summary>
        /// Dispose writes this field directly, so clearing the course there skips the setter and
        /// sends no destroy request.
        /// </summary>
        private LocalCourse _currentCourse;

        public event EventHandler<CollectionChangedArgs<TrainingMember>> StudentMemberChanged;
        public event EventHandler<DisconnectedType> TrainingDisconnected;
        public event EventHandler<TrainningChatInitiatorInfo> TrainingChatLiveRequestArrived;
        public event EventHandler<TrainingChatRecipientInfo> TrainingChatLiveAccetped;
        public event EventHandler<DisconnectedType> TrainingChatLiveRejected;
        public event EventHandler<bool> IsTrainingUrlMute;
        public event Action<bool, string> StudentSpeakingStatusChanged;
        public event Action<string> TrainningRoleEndPush;
        public event EventHandler<string> TrainningStartPush;

        #region â€”â€” Properties

        public LocalCourse CurrentCourse
        {
            get => _currentCourse;
            set
            {
                // Assigning the same course again does nothing, so the room is not created a
                // second time.
                if (_currentCourse != value)
                {
                    // The destroy request goes out only when a teacher's course is cleared to
                    // null. Switching straight to another course leaves the old room alone. The
                    // request runs before the field changes, so it still reads the old room id.
                    if (_currentCourse != null && value == null && _currentCourse.MyCourseRole == CourseRole.Teacher)
                    {
                        DestroyTrainingChatRoomRequest();
                    }

                    _currentCourse = value;

                    // Runs after the assignment, so CreateRoom gets the id of the new course.
                    OnCurrentCourseChanged(value);
                }
            }
        }
        /// <summary>
        /// Recomputed on every read from CurrentCourse, so every role check uses the course as it
        /// is at call time. With no course the role is Guest.
        /// </summary>
        TrainningRoleTypeInChatting TrainningRoleTypeInChatting => CurrentCourse != null ? GetTrainingChatRoleFromCourseRole(CurrentCourse.MyCourseRole) : TrainningRoleTypeInChatting.Guest;

        /// <summary>
        /// Null while no course is set.
        /// </summary>
        private string RoomId => CurrentCourse?.Id;
        /// <summary>
        /// Read from the LiveTalking service on every access; it is never cached.
        /// </summary>
        private string AccountId => _vCloudClientManager.LiveTalking.GetAccountId();
        #endregion
       
        #region â€”â€” Constructors
        /// <summary>
        /// The client manager's events hold references to this instance until Dispose removes them,
        /// so every instance built here must be disposed.
        /// </summary>
        public TrainingChatRoom()
        {
            // Gives the member list the handler it calls on each change.
            _trainingStudentMembers = new NotificationList<TrainingMember>(OnTrainingStudentMemeberChanged, 4);
            _liveVideoProviders = new Dictionary<string, ChatLiveVideoProvider>();
            _currentChatInfos = new Dictionary<string, TrainingCurrentChatInfo>();
            // The client manager is fetched once from the application singleton and used for every
            // server call.
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _vCloudClientManager.LiveTalking.TrainningChatLiveNotificationArrived += OnTrainningChatLiveNotificationArrived;
            _vCloudClientManager.LiveTalking.TrainningMemeberKicked += OnMemberKickNotificationArrived;
            _vCloudClientManager.LiveTalking.TrainningChatLiveDisconnect += OnTrainingStartLiveDisconnected;
            _vCloudClientManager.LiveTalking.TrainingAcceptChatNotificationArrived += OnTrainingAcceptChatNotificationArrived;
            _vCloudClientManager.LiveTalking.TrainingRejectChatNotificationArrived += OnTrainingRejectChatNotificationArrived;
            _vCloudClientManager.LiveTalking.OtherTrainingMemberJoined += OnOtherTrainingMemberJoined;
            _vCloudClientManager.AccountRelogining += OnAccountRelogining;
            _vCloudClientManager.AccountRelogin += OnAccountRelogin;
            _vCloudClientManager.LiveTalking.TrainingRoleStartPushNotificationArrived += OnTrainningCurrentRoleEndPush;
        }

        #endregion
        #region logic functions

        #region private functions
        /// <summary>
        /// Audience maps to Guest, and so does any role not listed.
        /// </summary>
        TrainningRoleTypeInChatting GetTrainingChatRoleFromCourseRole(CourseRole myCourseRole)
        {
            switch (myCourseRole)
            {
                case CourseRole.Audience:
                    return TrainningRoleTypeInChatting.Guest;
                case CourseRole.Student:
                    return TrainningRoleTypeInChatting.Student;
                case CourseRole.Teacher:
                    return TrainningRoleTypeInChatting.Teacher;
                default:
                    return TrainningRoleTypeInChatting.Guest;
            }
        }

        /// <summary>
        /// Disposes the providers that have a matching chat record. The finally block then empties
        /// both dictionaries even if a Dispose call threw, so the room always ends with no chat
        /// state.
        /// </summary>
        void ClearChatResources()
        {
            try
            {
                // The loop enumerates the chat keys and removes entries only from the provider
                // dictionary, so the collection being enumerated is never changed.
                foreach (var key in _currentChatInfos.Keys)
                {
                    if (_liveVideoProviders.ContainsKey(key))
                    {
                        ChatLiveVideoProvider chatLiveVideoProvider = _liveVideoProviders[key];
                        if (chatLiveVideoProvider != null)
                        {
                            chatLiveVideoProvider.Dispose();
                            _liveVideoProviders.Remove(key);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The error is only logged; callers go on as if clearing had worked.
                Log.Logger.WriteLineError($@"Error happend while clear cajt resources {e}");
            }
            finally
            {
                _currentChatInfos.Clear();
                _liveVideoProviders.Clear();
            }
        }

        /// <summary>
        /// A null course is ignored. Only a teacher whose course is not finished creates a room
        /// here; students and guests send no create request.
        /// </summary>
        private void OnCurrentCourseChanged(LocalCourse value)
        {
            if (value == null)
                return;

            if (value.MyCourseRole == CourseRole.Teacher && value.CourseAvailability!= CourseAvailability.Finished)
                CreateRoom(RoomId);
        }

        /// <summary>
        /// After a relogin, a teacher or student asks the server whether its connection still
        /// exists and brings local chat state into line with the answer. Guests have nothing to
        /// reconcile here, because OnAccountRelogining already dropped their chats.
        /// </summary>
        private async void OnAccountRelogin(object sender, EventArgs e)
        {
            try
            {
                if (TrainningRoleTypeInChatting != TrainningRoleTypeInChatting.Guest)
                {
                    TrainingChatLiveResultInfo result = null;
                    // The blocking check runs on a pool thread. Its result is captured in the
                    // closure and read after the await.
                    await Task.Run(() =>
                    {
                        result = _vCloudClientManager.LiveTalking.TrainingIsConnectionExists(RoomId, AccountId,TrainningRoleTypeInChatting);
                    });
                    // If the room is gone, local chats are cleared and HangupByOther is raised,
                    // but only if there were any chats.
                    if (result.State == LiveStates.RoomNotExisting )
                    {
                        if (_currentChatInfos.Count() > 0)
                        {
                            ClearChatResources();
                            TrainingDisconnected?.Invoke(sender, DisconnectedType.HangupByOther);
                        }
                        return;
                    }
                    // Any result state other than RoomNotExisting or Success leaves local state as
                    // it is.
                    if (result.State == LiveStates.Success)
                    {
                        // If this account is still online, only chats whose remote user is missing
                        // are dropped. Example: chats with "a" and "b" and an online list of this
                        // account and "a" leaves connectionNotExists holding just "b".
                        if (result.OnlineMemberList.Contains(AccountId))
                        {
                            // The missing ids are gathered first because removing from
                            // _currentChatInfos while its Keys are being enumerated would throw
                            // InvalidOperationException.
                            List<string> connectionNotExists = new List<string>();
                            foreach (var key in _currentChatInfos.Keys)
                            {
                                if (!result.OnlineMemberList.Contains(key))
                                    connectionNotExists.Add(key);
                            }
                            if (connectionNotExists.Count() == 0)
                            {
                                return;
                            }
                            else
                            {
                                foreach (var item in connectionNotExists)
                                {
                                    _currentChatInfos.Remove(item);
                                    _liveVideoProviders.TryGetValue(item, out ChatLiveVideoProvider chatLiveVideoProvider);
                                    if (chatLiveVideoProvider != null)
                                    {
                                        chatLiveVideoProvider.Dispose();
                                        _liveVideoProviders.Remove(item);
                                    }

                                    // A missing user who had raised a hand leaves the member list,
                                    // which raises StudentMemberChanged. Any other missing user is
                                    // reported as HangupByOther, once per such user.
                                    var student = _trainingStudentMembers.FirstOrDefault(s => s.MemberId == item);
                                    if (student != null)
                                    {
                                        _trainingStudentMembers.Remove(student);
                                    }
                                    else
                                    {
                                        TrainingDisconnected?.Invoke(sender, DisconnectedType.HangupByOther);
                                    }
                                }
                            }
                        } //Owner not hold a live.
                        else
                        {
                            // If this account is not in the online list, all of its chats are
                            // gone, so everything is cleared.
                            if (_currentChatInfos.Count() > 0)
                            {
                                ClearChatResources();
                                TrainingDisconnected?.Invoke(sender, DisconnectedType.HangupByOther);
                            }
                               
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"{typeof(TrainingChatRoom).Name}.OnAccountRelogin error: trainingId-{RoomId} AccountId- {AccountId} TrainningRoleTypeInChatting - {TrainningRoleTypeInChatting}    Cause of error：{ex}");
            }
        }


        /// <summary>
        /// Before a relogin, a guest with running video drops all chats at once and reports
        /// SelfClientOffline. Teachers and students keep their state for OnAccountRelogin to
        /// reconcile.
        /// </summary>
        private void OnAccountRelogining(object sender, EventArgs e)
        {
            try
            {
                if (TrainningRoleTypeInChatting == TrainningRoleTypeInChatting.Guest)
                {
                    if (_liveVideoProviders.Any())
                    {
                        ClearChatResources();
                        TrainingDisconnected?.Invoke(sender, DisconnectedType.SelfClientOffline);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"{typeof(TrainingChatRoom).Name}.OnAccountRelogining error: trainingId-{RoomId} AccountId- {AccountId} TrainningRoleTypeInChatting - {TrainningRoleTypeInChatting}    Cause of error：{ex}");
            }
        }

        /// <summary>
        /// Fire-and-forget. An exception thrown inside Task.Run surfaces at the await and is
        /// logged, not rethrown.
        /// </summary>
        private async void CreateRoom(string roomId)
        {
            try
            {
                await Task.Run(() =>
                {
                    _vCloudClientManager.LiveTalking.CreateTrainingChatRoom(roomId);

                    Log.Logger.WriteLineInfo(typeof(TrainingChatRoom).Name + ".CreateRoom  sucess,RoomId is " + roomId);
                });
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"{typeof(TrainingChatRoom).Name}.CreateRoom error: trainingId-{RoomId}  Cause of error：{ex}");
            }
        }

        /// <summary>
        /// Request live
        /// </summary>
        public void StarTrainingLive(TrainningRoleTypeInChatting recipientRoleType, string recipientId, LiveTalkingMode liveTalkingMode = LiveTalkingMode.BasicMode)
        {
            try
            {
                string userId=string.Empty;
                // An empty recipientId sends the request to the current course's teacher.
                userId = recipientId == string.Empty ? CurrentCourse.TeacherId : recipientId;
                // An old record for the same user is dropped so that the Add below does not throw
                // on a duplicate key.
                if (_currentChatInfos.ContainsKey(userId))
                {
                    Log.Logger.WriteLineInfo($"The current role is: {TrainningRoleTypeInChatting} _currentChatInfos exit Id:{userId}");
                    _currentChatInfos.Remove(userId);
                }

                // This side is the initiator, and the record is keyed by the resolved remote id.
                TrainingCurrentChatInfo currentChatInfo = new TrainingCurrentChatInfo(ChatRole.Initiator, userId, recipientRoleType, AccountId)
                {
                    LiveProtocol = LiveProtocol.Web
                };

                // The record is stored before the request is sent, so
                // OnTrainingAcceptChatNotificationArrived can find it by the recipient's id when
                // the accept arrives.
                _currentChatInfos.Add(userId, currentChatInfo);

                TrainingChatLiveResultInfo trainingChatLiveResultInfo = _vCloudClientManager.LiveTalking.TrainingStartChatRequest(RoomId, userId, liveTalkingMode, TrainningRoleTypeInChatting, recipientRoleType);
  
                // URLs are chosen by role pair. Teacher to student gets only a push URL, teacher
                // to guest gets push and pull, and student to guest gets only the student pull
                // URL. Any other pair leaves both URLs unset.
                if (trainingChatLiveResultInfo.State == LiveStates.Success)
                {
                    if (TrainningRoleTypeInChatting == TrainningRoleTypeInChatting.Teacher && recipientRoleType == TrainningRoleTypeInChatting.Student)
                    {
                        currentChatInfo.PushUrl = trainingChatLiveResultInfo.InitiatorPushUrl;
                    }

                    if (TrainningRoleTypeInChatting == TrainningRoleTypeInChatting.Teacher && recipientRoleType == TrainningRoleTypeInChatting.Guest)
                    {
                        currentChatInfo.PushUrl = trainingChatLiveResultInfo.InitiatorPushUrl;
                        currentChatInfo.PullUrl = trainingChatLiveResultInfo.StudentPullUrl;
                    }

                    if (TrainningRoleTypeInChatting == TrainningRoleTypeInChatting.Student && recipientRoleType == TrainningRoleTypeInChatting.Guest)
                    {
                        currentChatInfo.PullUrl = trainingChatLiveResultInfo.StudentPullUrl;
                    }

                    // Video starts at once only for guest recipients. A teacher's chat with a
                    // student gets its provider later, in OnTrainingAcceptChatNotificationArrived.
                    if (recipientRoleType == TrainningRoleTypeInChatting.Guest)
                    {
                        var chatLiveVideoProvider = new ChatLiveVideoProvider();
                        _liveVideoProviders.Add(currentChatInfo.RemoteChatUserId, chatLiveVideoProvider);
                        // Listeners are told that the guest recipient is now speaking before its
                        // video starts.
                        StudentSpeakingStatusChanged?.Invoke(true, recipientId);
                        chatLiveVideoProvider.StartChatVideo(currentChatInfo);
                    }

                    Log.Logger.WriteLineInfo($"The current role is: {TrainningRoleTypeInChatting} pushUrl:{currentChatInfo?.PushUrl}  pullUrl:{currentChatInfo?.PullUrl}");
                }
                else
                {
                    // On failure the record added above is removed, so no pending chat stays
                    // behind.
                    if (_currentChatInfos.ContainsKey(userId))
                    {
                        _currentChatInfos.Remove(userId);
                    }

                    // Only RecipientRejected raises the rejection event, and it reports it as
                    // NotOnline. Other failure states are silent.
                    if (trainingChatLiveResultInfo.State == LiveStates.RecipientRejected)
                        TrainingChatLiveRejected.Invoke(this , DisconnectedType.NotOnline);
                }
            }
            catch (Exception)
            {
                // The exception itself is not written, only the request's parameters.
                Log.Logger.WriteLineError($"{typeof(TrainingChatRoom).Name}.StarTrainingLive: trainingId-{RoomId}: recipientRoleType-{recipientRoleType}: recipientId-{recipientId}");
            }
        }

        /// <summary>
        /// Cancel the request
        /// </summary>
        public async void TrainingChatLiveCancel()
        {
            try
            {
                // The cancel request runs off the calling thread. Local state changes only after
                // it returns without throwing.
                await Task.Run(() => { _vCloudClientManager.LiveTalking.TrainingChatLiveCancel(RoomId); });
                // When no chat has a student on the remote side, FirstOrDefault returns a default
                // KeyValuePair whose Key is null, which the next check screens out.
                var key=_currentChatInfos.FirstOrDefault(c => c.Value.RemoteChatTrainingRoleType == TrainningRoleTypeInChatting.Student).Key;
                if (key != null && _currentChatInfos.ContainsKey(key))
                {
                    _currentChatInfos.Remove(key);
                }
                Log.Logger.WriteLineInfo(typeof(TrainingChatRoom).Name + ".TrainingChatLiveCancel: roomId-" + RoomId + ".");
            }
            catch (Exception e)
            {
                Log.Logger.WriteLineError($"{typeof(TrainingChatRoom).Name}.TrainingChatLiveCancel: roomId-{RoomId}.Error is {e} ");
            }
        }

        /// <summary>
        /// Recipient agrees to start living.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void AcceptTrainingChatRequest(string width, string height)
        {
            try
            {
                // The accept is sent first. Video then starts for the chat whose remote side is
                // the teacher, which for a student is the record stored by
                // OnTrainningChatLiveNotificationArrived. If there is no such record, only the
                // request is sent.
                _vCloudClientManager.LiveTalking.TrainingAcceptChatRequest(RoomId, width, height);
                var currentChatInfo= _currentChatInfos.Values.ToList().FirstOrDefault(c => c.RemoteChatTrainingRoleType == TrainningRoleTypeInChatting.Teacher);
                if (currentChatInfo != null)
                {
                    var chatLiveVideoProvider = new ChatLiveVideoProvider();
                    _liveVideoProviders.Add(currentChatInfo.RemoteChatUserId, chatLiveVideoProvider);
                    chatLiveVideoProvider.StartChatVideo(currentChatInfo);
                }
                Log.Logger.WriteLineInfo(typeof(TrainingChatRoom).Name + ".AcceptTrainingChatRequest: roomId-" + RoomId + ".");
            }
            catch (Exception)
            {
                Log.Logger.WriteLineError(typeof(TrainingChatRoom).Name + ".AcceptTrainingChatRequest: roomId-" + RoomId + ".");
            }
        }

        /// <summary>
        /// Both sides take the initiative to refuse to live
        /// </summary>
        public void TrainingChatReject(bool isOnline, string roomId = "")
        {
            try
            {
                // An empty roomId means the current room. OnTrainningChatLiveNotificationArrived
                // passes another room's id when it rejects a request from outside the current
                // course.
                var currentRoomId = string.IsNullOrEmpty(roomId) ? RoomId : roomId;
                _vCloudClientManager.LiveTalking.TrainingChatLiveReject(currentRoomId, isOnline);
                // For the current room, removes the first chat whose remote side is the teacher.
                var key = _currentChatInfos.FirstOrDefault(c => c.Value.RemoteChatTrainingRoleType == TrainningRoleTypeInChatting.Teacher).Key;
                // A reject for another room leaves local chats unchanged. The null check covers
                // the default pair returned when no chat has a teacher on the remote side.
                if (currentRoomId == RoomId && key != null)
                    _currentChatInfos.Remove(key);
            }
            catch (Exception)
            {
                Log.Logger.WriteLineError(typeof(TrainingChatRoom).Name + ".TrainingChatReject: roomId-" + RoomId + ".");
            }
        }

        /// <summary>
        /// Student hand up
        /// </summary>
        /// <param name="trainningRoleTypeInChatting"></param>
        public async void CurrentRoleStartPush(TrainningRoleTypeInChatting trainningRoleTypeInChatting)
        {
            try
            {
                // Uses the first chat whose remote role matches the argument. The server call is
                // made only if such a chat exists.
                var chatInfo = _currentChatInfos.FirstOrDefault(c => c.Value.RemoteChatTrainingRoleType == trainningRoleTypeInChatting).Value;
                TrainingChatLiveResultInfo result = null;
                
                await Task.Run(() =>
                {
                    if (chatInfo != null)
                    {
                        result = _vCloudClientManager.LiveTalking.TrainingCurrentRoleStartPushNotification(RoomId, chatInfo.RemoteChatUserId, trainningRoleTypeInChatting);
                    }
                });
                // For a student remote, the chat gets the initiator push URL and the guest pull
                // URL. For a teacher remote, it gets the teacher pull URL and the guest-training
                // push URL.
                if (trainningRoleTypeInChatting == TrainningRoleTypeInChatting.Student)
                { 
                    chatInfo.PushUrl = result.InitiatorPushUrl;
                    chatInfo.PullUrl = result.GuestPullUrl;

                    Log.Logger.WriteLineInfo($"{typeof(TrainingChatRoom).Name}.CurrentRoleStartPush: {trainningRoleTypeInChatting} PushUrl:{result.InitiatorPushUrl} GuestPullUrl:{result.GuestPullUrl}");
                }
                else if(trainningRoleTypeInChatting == TrainningRoleTypeInChatting.Teacher)
                { 
                    chatInfo.PullUrl = result.TeacherPullUrl;
                    chatInfo.GuestTrainingPushUrl=result.GuestTrainingPushUrl;

                    Log.Logger.WriteLineInfo($"{typeof(TrainingChatRoom).Name}.CurrentRoleStartPush: {trainningRoleTypeInChatting} TeacherUrl:{result.TeacherPullUrl} GuestTrainingPuShUrl:{result.GuestTrainingPushUrl}");
                }
                // Raised for either role with the guest-training push URL taken from the server
                // result.
                TrainningStartPush.Invoke(this, result.GuestTrainingPushUrl);
                ChatLiveVideoProvider chatLiveVideoProvider;
                // Any provider already running for this remote user is disposed and replaced, so
                // the video restarts with the new URLs. Removing it first keeps the Add below from
                // colliding.
                if (_liveVideoProviders.TryGetValue(chatInfo.RemoteChatUserId, out chatLiveVideoProvider))
                {
                    chatLiveVideoProvider.Dispose();
                    _liveVideoProviders.Remove(chatInfo.RemoteChatUserId);
                }
                chatLiveVideoProvider =new ChatLiveVideoProvider();
                _liveVideoProviders.Add(chatInfo.RemoteChatUserId, chatLiveVideoProvider);
                chatLiveVideoProvider.StartChatVideo(chatInfo);
            }
            catch (Exception)
            {
                Log.Logger.WriteLineError($"{typeof(TrainingChatRoom).Name}.CurrentRoleStartPush: {trainningRoleTypeInChatting} Start PushApp Error");
            }
        }

        /// <summary>
        ///  Teacher moves the connection
        /// </summary>
        /// <param name="memberTobekicked"></param>
        /// <param name="trainningRoleTypeInChatting"></param>
        public void TeacherKickMemeberRequest(string memberTobekicked, TrainningRoleTypeInChatting trainningRoleTypeInChatting)
        {
            try
            {
                // An empty id makes the request name this account itself.
                memberTobekicked = memberTobekicked == "" ? AccountId : memberTobekicked;

                TrainingChatLiveResultInfo trainingChatLiveResultInfo= _vCloudClientManager.LiveTalking.TrainingTeacherKickMemeberRequest(RoomId, memberTobekicked, trainningRoleTypeInChatting);

                // Only success is logged. Local lists do not change here;
                // OnMemberKickNotificationArrived updates them when the kick notification arrives.
                if (trainingChatLiveResultInfo.State == LiveStates.Success)
                {
                    Log.Logger.WriteLineInfo($"{typeof(TrainingChatRoom).Name}.TeacherKickMemeberRequest: roomId-{RoomId} :memberTobekicked-{memberTobekicked} :trainningRoleTypeInChatting-{trainningRoleTypeInChatting} OK.");
                }
            }
            catch (Exception)
            {
                Log.Logger.WriteLineError($"{typeof(TrainingChatRoom).Name}.TeacherKickMemeberRequest: roomId-{RoomId} :memberTobekicked-{memberTobekicked} :trainningRoleTypeInChatting-{trainningRoleTypeInChatting} error.");
            }
        }

        /// <summary>
        /// Disconnect the link
        /// </summary>
        /// <param name="leaveRoleTypeInChatting"></param>
        public void TrainingChatLiveHangup(TrainningRoleTypeInChatting leaveRoleTypeInChatting)
        {
            try
            {
                // Once the request returns, all chats and providers are dropped whatever the
                // result state was, and ToList gives a snapshot to dispose from.
                _vCloudClientManager.LiveTalking.TrainingHangupRequest(RoomId, leaveRoleTypeInChatting);

                _currentChatInfos.Clear();
                foreach (var chatLiveVideoProvider in _liveVideoProviders.Values.ToList())
                {
                    chatLiveVideoProvider.Dispose();
                }
                _liveVideoProviders.Clear();
                // A guest also unmutes the URL that was muted when its live link started in
                // OnTrainningChatLiveNotificationArrived.
                if (TrainningRoleTypeInChatting == TrainningRoleTypeInChatting.Guest)
                {
                    IsTrainingUrlMute?.Invoke(this , false);
                }
            }
            catch (Exception)
            {
                Log.Logger.WriteLineError(typeof(TrainingChatRoom).Name + ".TrainingChatLiveHangup: roomId-" + RoomId + ".");
            }
        }

        /// <summary>
        /// Teacher destroy the link
        /// </summary>
        private async void DestroyTrainingChatRoomRequest()
        {
            try
            {
                // The id is copied before the await. The setter calls this method just before it
                // changes the course, so the copy keeps the old room id even though RoomId may be
                // null by the time the task runs.
                var roomId = RoomId;
                await Task.Run(() => { _vCloudClientManager.LiveTalking.TrainingDestroyChatRequest(roomId); });
            }
            catch (Exception)
            {
                Log.Logger.WriteLineError(typeof(TrainingChatRoom).Name + ".DestroyTrainingChatRoomRequest: roomId-" + RoomId + ".");
            }
        }

        #endregion
        #region event functions
        /// <summary>
        /// The recipient receives a request for live broadcast.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTrainningChatLiveNotificationArrived(object sender, TrainningChatInitiatorInfo e)
        {
            // A request for another room, or one that arrives with no course set, is rejected with
            // isOnline false only when this side is the student recipient. Any other such request
            // is ignored.
            if (CurrentCourse == null || CurrentCourse.Id != e.RoomId)
            {
                if (e.RecipientTypeInChatting == TrainningRoleTypeInChatting.Student)
                {
                    TrainingChatReject(false, e.RoomId);
                }
                return;
            }
            // A request from a guest initiator is a raised hand. It is added to the member list
            // once, and a repeat from the same id is ignored.
            if (e.TrainningRoleTypeInChatting == TrainningRoleTypeInChatting.Guest)
            {
                var student = _trainingStudentMembers.FirstOrDefault(c => c.MemberId == e.InitiatorId);
                if (student != null)
                {
                    Log.Logger.WriteLineInfo($"The currentRole is: {TrainningRoleTypeInChatting} Hands up studentId {e.InitiatorId} is exist.");
                    return;
                }
                var trainingMember = new TrainingMember()
                {
                    MemberId = e.InitiatorId,
                    MemberName = e.InitiatorName,
                    TrainningRoleTypeInChatting = e.TrainningRoleTypeInChatting
                };

                _trainingStudentMembers.Add(trainingMember);
                Log.Logger.WriteLineInfo($"The currentRole is: {TrainningRoleTypeInChatting} Hands up studentId {e.InitiatorId} is success.");
            }
            else
            {
                // A guest that already has a chat entry reuses the first one. Its provider is
                // keyed by the remote id, and the UI URL is muted while the link runs.
                if (TrainningRoleTypeInChatting == TrainningRoleTypeInChatting.Guest && _currentChatInfos != null && _currentChatInfos.Count != 0)
                {
                    IsTrainingUrlMute?.Invoke(this , true);
                    var currentChatInfo = _currentChatInfos.Values.FirstOrDefault();
                    // The guest's URLs are overwritten from the notification: the initiator pull
                    // URL and the recipient push URL.
                    currentChatInfo.PullUrl = e.InitiatorPullUrl;
                    currentChatInfo.PushUrl = e.RecipientPushUrl;
                    var chatLiveVideoProvider = new ChatLiveVideoProvider();
                    _liveVideoProviders.Add(currentChatInfo.RemoteChatUserId, chatLiveVideoProvider);
                    chatLiveVideoProvider.StartChatVideo(currentChatInfo);
                    TrainingChatLiveRequestArrived?.Invoke(this , e);
                    Log.Logger.WriteLineInfo($"The current role is: {TrainningRoleTypeInChatting} Mode:{e.Mode} pushUrl:{currentChatInfo?.PushUrl}  pullUrl:{currentChatInfo?.PullUrl}");
                    return;
                }
                // A student records the request as a recipient chat keyed by the initiator's id.
                // The indexer replaces any earlier request from the same initiator. Video waits
                // for AcceptTrainingChatRequest.
                if (TrainningRoleTypeInChatting == TrainningRoleTypeInChatting.Student)
                {
                    TrainingCurrentChatInfo currentChatInfo = new TrainingCurrentChatInfo(ChatRole.Recipient, e.InitiatorId, e.TrainningRoleTypeInChatting, AccountId)
                    {
                        LiveProtocol = LiveProtocol.Web,
                        PullUrl = e.InitiatorPullUrl,
                        GuestTrainingPushUrl = e.GuestTrainingPushUrl,
                        LiveTalkingMode = e.Mode
                    };
                    _currentChatInfos[e.InitiatorId] = currentChatInfo;
                    TrainingChatLiveRequestArrived?.Invoke(this , e);
                    Log.Logger.WriteLineInfo($"The currentRole is: {TrainningRoleTypeInChatting} pullUrl:{currentChatInfo?.PullUrl}");
                    return;
                }
            }
        }

        /// <summary>
        /// identity is host    The guest has approved the request.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTrainingAcceptChatNotificationArrived(object sender, TrainingChatRecipientInfo e)
        {
            TrainingCurrentChatInfo currentChatInfo;
            // Only a teacher with a pending record for the accepting user starts video. That
            // record was stored by StarTrainingLive and is keyed by the same id as the new
            // provider.
            if (TrainningRoleTypeInChatting == TrainningRoleTypeInChatting.Teacher && _currentChatInfos.TryGetValue(e.Id, out currentChatInfo))
            {
                var chatLiveVideoProvider = new ChatLiveVideoProvider();
                _liveVideoProviders.Add(e.Id, chatLiveVideoProvider);
                chatLiveVideoProvider.StartChatVideo(currentChatInfo);
                TrainingChatLiveAccetped?.Invoke(sender, e);
            }
        }

        /// <summary>
        /// OnTrainingRejectChatNotificationArrived
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTrainingRejectChatNotificationArrived(object sender, TrainingChatLiveDisconnectInfo e)
        {
            // Drops the pending record for the rejecting user. The rejection event is raised even
            // if no record matched.
            if (_currentChatInfos.ContainsKey(e.SourceUserId))
            {
                _currentChatInfos.Remove(e.SourceUserId);
            }
            TrainingChatLiveRejected?.Invoke(this , e.DisconnectedType);
            Log.Logger.WriteLineInfo($"The current role is: {TrainningRoleTypeInChatting}.  Guest reject connect.");
        }

        /// <summary>
        /// OnOtherTrainingMemberJoied
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOtherTrainingMemberJoined(object sender, OtherTrainingMemberJoinRoomInfo e)
        {

        }

        /// <summary>
        /// AvchatUrlCurrentRoleStartPushNotificationArrived
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTrainningCurrentRoleEndPush(object sender, TrainingRoleStartPushNotification e)
        {
            try
            {
                // Only notifications addressed to this account are handled.
                if (AccountId == e.RecipientId)
                {
                    TrainingCurrentChatInfo chatInfo = null;

                    // If the recipient is a teacher, the chat with the student remote gets the
                    // push URL and its pull URL is cleared. If the recipient is a student, the
                    // chat with the teacher remote gets the pull URL and its push URL is cleared.
                    if (e.TrainningRecipientRoleType == TrainningRoleTypeInChatting.Teacher)
                    {
                        chatInfo = _currentChatInfos.FirstOrDefault(c => c.Value.RemoteChatTrainingRoleType == TrainningRoleTypeInChatting.Student).Value;
                        chatInfo.PushUrl = e.InitiatorPushUrl;
                        chatInfo.PullUrl = "";

                        Log.Logger.WriteLineInfo($"{typeof(TrainingChatRoom).Name}.CurrentRoleStartPush: {e.TrainningRecipientRoleType} TeacherPushUrl:{e.InitiatorPushUrl} GuestTrainingPullUrl:{e.GuestTrainingPullUrl}");
                    }
                    else if (e.TrainningRecipientRoleType == TrainningRoleTypeInChatting.Student)
                    {
                        chatInfo = _currentChatInfos.FirstOrDefault(c => c.Value.RemoteChatTrainingRoleType == TrainningRoleTypeInChatting.Teacher).Value;
                        chatInfo.PullUrl = e.InitiatorPullUrl;
                        chatInfo.PushUrl = "";

                        Log.Logger.WriteLineInfo($"{typeof(TrainingChatRoom).Name}.CurrentRoleStartPush: {e.TrainningRecipientRoleType} PullUrl:{e.InitiatorPullUrl}");
                    }
                        
                    // As in CurrentRoleStartPush, the old provider is disposed and a new one is
                    // started from the updated record.
                    ChatLiveVideoProvider chatLiveVideoProvider;
                    if (_liveVideoProviders.TryGetValue(chatInfo.RemoteChatUserId, out chatLiveVideoProvider))
                    {
                        chatLiveVideoProvider.Dispose();
                        _liveVideoProviders.Remove(chatInfo.RemoteChatUserId);
                    }
                    chatLiveVideoProvider = new ChatLiveVideoProvider();
                    _liveVideoProviders.Add(chatInfo.RemoteChatUserId, chatLiveVideoProvider);
                    chatLiveVideoProvider.StartChatVideo(chatInfo);

                    // Listeners get the guest-training pull URL from the notification.
                    TrainningRoleEndPush.Invoke(e.GuestTrainingPullUrl);
                }
            }
            catch (Exception)
            {
                Log.Logger.WriteLineError($"{typeof(TrainingChatRoom).Name}.OnTrainningCurrentRoleEndPush: {e.TrainningRecipientRoleType} End PushApp Error");
            }

        }

        private void OnTrainingStudentMemeberChanged(object sender, CollectionChangedArgs<TrainingMember> e)
        {
            // Re-raises the change with this room as the sender and a new argument object that
            // carries the same removed and added items.
            StudentMemberChanged?.Invoke(this , new CollectionChangedArgs<TrainingMember>(e.RemovedItems, e.AddedItems));
        }

        /// <summary>
        /// memeber had been kicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMemberKickNotificationArrived(object sender, MemberKickInfo e)
        {
            // Two independent checks follow: one for a kicked member who raised a hand, and one
            // for this guest being the member kicked.
            var student = _trainingStudentMembers.FirstOrDefault(c => c.MemberId == e.MemberTobeKicked);
            if (student!=null)
            {
                _trainingStudentMembers.Remove(student);
                // Only the first chat with a guest remote is compared. If that chat belongs to the
                // kicked member, its speaking state, record and provider are all torn down.
                var currentChatInfo = _currentChatInfos.FirstOrDefault(c => c.Value.RemoteChatTrainingRoleType == TrainningRoleTypeInChatting.Guest).Value;
                if (currentChatInfo != null && currentChatInfo.RemoteChatUserId == e.MemberTobeKicked)
                {
                    StudentSpeakingStatusChanged?.Invoke(false , e.MemberTobeKicked);
                    _currentChatInfos.Remove(e.MemberTobeKicked);
                    if (_liveVideoProviders.TryGetValue(e.MemberTobeKicked, out ChatLiveVideoProvider chatLiveVideoProvider))
                    {
                        chatLiveVideoProvider.Dispose();
                        _liveVideoProviders.Remove(e.MemberTobeKicked);
                    }
                }
                Log.Logger.WriteLineInfo($"MyRole is {TrainningRoleTypeInChatting} ,StudentId is {e.MemberTobeKicked},Student Cancel the raise of hands");
            }
            // A guest whose chat names it as the local user was kicked itself, so it unmutes,
            // drops every chat and provider, and reports KickBySomeone.
            if (TrainningRoleTypeInChatting == TrainningRoleTypeInChatting.Guest && _currentChatInfos.Values.Any(c => c.LocalUserId == e.MemberTobeKicked))
            {
                IsTrainingUrlMute?.Invoke(this , false);
                _currentChatInfos.Clear();
                foreach (var chatLiveVideoProvider in _liveVideoProviders.Values.ToList())
                {
                    chatLiveVideoProvider.Dispose();
                }
                _liveVideoProviders.Clear();
                TrainingDisconnected?.Invoke(sender, DisconnectedType.KickBySomeone);
                Log.Logger.WriteLineInfo($"MyRole is {TrainningRoleTypeInChatting},{e.MemberTobeKicked},Student Kicked out of the room");
            }
        }

        /// <summary>
        /// Onnhalting the train 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTrainingStartLiveDisconnected(object sender, TrainingChatLiveDisconnectInfo e)
        {
            // On Timeout, chats with a teacher or student on the remote side are removed, and
            // chats with a guest remote stay. The keys are collected first so the dictionary is
            // not changed while it is being enumerated.
            if (e.DisconnectedType == DisconnectedType.Timeout)
            {
                List<string> removeKeys = new List<string>();
                foreach (var c in _currentChatInfos)
                {
                    if (c.Value.RemoteChatTrainingRoleType == TrainningRoleTypeInChatting.Teacher || c.Value.RemoteChatTrainingRoleType == TrainningRoleTypeInChatting.Student)
                    {
                        removeKeys.Add(c.Key);
                    }
                }
                foreach (var removeKey in removeKeys)
                {
                    _currentChatInfos.Remove(removeKey);
                }
                TrainingDisconnected?.Invoke(sender, e.DisconnectedType);
            }
            else
            {
                // The source user may be either side of a chat. Teardown always uses the chat's
                // remote id, because that is the key in both dictionaries.
                var key = _currentChatInfos.Values.FirstOrDefault(c => c.RemoteChatUserId == e.SourceUserId || c.LocalUserId == e.SourceUserId)?.RemoteChatUserId;
                if (!string.IsNullOrEmpty(key))
                {
                    ChatLiveVideoProvider chatLiveVideoProvider;
                    if (_liveVideoProviders.TryGetValue(key, out chatLiveVideoProvider))
                    {
                        chatLiveVideoProvider.Dispose();
                        _liveVideoProviders.Remove(key);
                    }

                    TrainingCurrentChatInfo currentChatInfo;
                    if (_currentChatInfos.TryGetValue(key, out currentChatInfo))
                    {
                        _currentChatInfos.Remove(key);
                    }
                }
                // Raised whether or not a chat matched the source user.
                TrainingDisconnected?.Invoke(sender, e.DisconnectedType);
            }
        }
        #endregion
       
        #endregion

        #region IDisposable Support
        public void Dispose()
        {
            // Providers are disposed from a snapshot before the dictionary is cleared.
            _currentChatInfos.Clear();
            foreach (var localChatLiveVideoProvider in _liveVideoProviders.Values.ToList())
            {
                localChatLiveVideoProvider.Dispose();
            }
            _liveVideoProviders.Clear();

            // Setting the field directly avoids the setter, so no destroy request or room creation
            // is triggered.
            _currentCourse = null;
            // Each of the nine handlers attached in the constructor is removed here.
            _vCloudClientManager.LiveTalking.TrainningChatLiveNotificationArrived -= OnTrainningChatLiveNotificationArrived;
            _vCloudClientManager.LiveTalking.TrainningMemeberKicked -= OnMemberKickNotificationArrived;
            _vCloudClientManager.LiveTalking.TrainningChatLiveDisconnect -= OnTrainingStartLiveDisconnected;
            _vCloudClientManager.LiveTalking.TrainingAcceptChatNotificationArrived -= OnTrainingAcceptChatNotificationArrived;
            _vCloudClientManager.LiveTalking.TrainingRejectChatNotificationArrived -= OnTrainingRejectChatNotificationArrived;
            _vCloudClientManager.LiveTalking.OtherTrainingMemberJoined -= OnOtherTrainingMemberJoined;
            _vCloudClientManager.AccountRelogining -= OnAccountRelogining;
            _vCloudClientManager.AccountRelogin -= OnAccountRelogin;
            _vCloudClientManager.LiveTalking.TrainingRoleStartPushNotificationArrived -= OnTrainningCurrentRoleEndPush;
        }
        #endregion
    }
}
