using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Plugins.Training.Models;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Protocol.Messages.Live;
using TRTCErrorEnum = Alsaren.vCloud.Common.Client.Managers.Interfaces.TRTCRoomErrorEnum;
using TRTCRoomErrorEnum = Alsaren.vCloud.Common.Client.Managers.Interfaces.TRTCRoomErrorEnum;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class MeetingLiveVideoProvider : IDisposable
    {
        /// <summary>
        /// Meeting guard. StartConsultationVideo skips all setup while it is true and sets it only
        /// at its very end. AcceptAsync sets it at its start without checking it, and HangupAsync
        /// clears it before tearing down. SwitchCamera, Mute, MuteVideo and ConnectTerminalRoom do
        /// nothing while it is false.
        /// </summary>
        private bool IsMeeting = false;
        /// <summary>
        /// Assigned only on the RTC path, by StartConsultationVideo (for the first Expert member
        /// without a provider) or by AcceptAsync (for the current account). The RTC branches of the
        /// mute, camera, connect and teardown methods call it directly.
        /// </summary>
        private IRtcRoom _rtcRoom;
        private ILivePusher _localVideoRtmpPusher;
        /// <summary>
        /// Pusher for the current account on the RTMP path. It is also added to _videoProviders, so
        /// teardown disposes it through the list. SwitchCamera and Mute on the non-RTC path reach
        /// it only through this field, which is replaced each time a new pusher is created.
        /// </summary>
        private RtmpVideoPusher rtmpVideoPusher;
        private ILiveVideoPlayer _remoteVideoRtmpPlayer;
        /// <summary>
        /// Written only through the TerminalPlayer setter, so that event subscriptions and the
        /// IsLive flag stay paired with whichever player is current.
        /// </summary>
        private IUsLivePlayer _terminalPlayer;

        /// <summary>
        /// Assigning the same instance does nothing. Otherwise the old player loses all four frame
        /// and status handlers and has IsLive set to false, and the watcher's refresh handler is
        /// removed. A non-null new player then gets the handlers, a fresh watcher subscription and
        /// IsLive set to true. Assigning null therefore stops the old player's forwarding and also
        /// leaves the watcher unsubscribed.
        /// </summary>
        private IUsLivePlayer TerminalPlayer
        {
            set
            {
                if (_terminalPlayer != value)
                {
                    if (_terminalPlayer != null)
                    {
                        _terminalPlayer.TerminalFrameDataReceived -= OnTerminalVideoFrameArrived;
                        _terminalPlayer.CameraFrameDataReceived -= OnTerminalCameraFrameArrived;
                        _terminalPlayer.TerminalVideoStatusChanged -= OnTerminalVideoStatusChanged;
                        _terminalPlayer.CameraVideoStatusChanged -= OnCameraVideoStatusChanged;
                        // The watcher subscription is removed together with the old player's
                        // handlers. Any code that clears the player but still wants refresh cases,
                        // such as SwitchTerminalLiveToRTC, has to subscribe again afterwards.
                        _terminalLiveStatusWatcher.RefreshCaseHappened -= OnRefreshCaseHappened;
                        _terminalPlayer.IsLive = false;
                    }

                    _terminalPlayer = value;

                    if (_terminalPlayer != null)
                    {
                        _terminalPlayer.TerminalFrameDataReceived += OnTerminalVideoFrameArrived;
                        _terminalPlayer.CameraFrameDataReceived += OnTerminalCameraFrameArrived;
                        _terminalPlayer.TerminalVideoStatusChanged += OnTerminalVideoStatusChanged;
                        _terminalPlayer.CameraVideoStatusChanged += OnCameraVideoStatusChanged;
                        // Called with its defaults (start timeout check true, auto refresh false).
                        // This leaves exactly one refresh subscription and calls Start(false) on
                        // the watcher each time a player is attached.
                        ResetTheTerminalLiveStatusWatcher();
                        _terminalPlayer.IsLive = true;
                    }
                }
            }
        }

        /// <summary>
        /// At most one provider per AccountId is kept, because every Add here is preceded by a
        /// FirstOrDefault lookup on the same id. The list is built with OnVideoProviderChanged as
        /// its callback, which re-raises changes as VideoProvidersChanged.
        /// </summary>
        private NotificationList<VideoProvider> _videoProviders;
        /// <summary>
        /// Chooses the RTC or RTMP branch in almost every public method. Until
        /// StartConsultationVideo or AcceptAsync assigns it, it holds the enum's default value.
        /// </summary>
        private LiveProtocol _liveProtocol;
        /// <summary>
        /// Its TerminalInfo decides, per incoming RTC frame, whether the frame belongs to the
        /// terminal, to its camera or to a meeting member. It is also read by the watcher and
        /// removal helpers during teardown.
        /// </summary>
        private ConsultationInfo _consultationInfo;

        private readonly IvCloudClientManager _vCloudClientManger;
        private readonly IPlatformManager _platformManager;
        private readonly ISystemManager _systemManager;
        private readonly ILiveUSManager _liveUSManager;
        private readonly IAccountManager _accountManager;
        /// <summary>
        /// Fetched once for FeatureSource.Community. Every Watch, Start, Stop and
        /// RefreshCaseHappened subscription in this class goes to this same instance.
        /// </summary>
        private readonly TerminalLiveStatusWatcher _terminalLiveStatusWatcher;

        public event EventHandler<TRTCRoomErrorEnum> OnTRTCRoomEnterError;
        /// <summary>
        /// These role events carry different senders depending on the path. RTMP providers, pushers
        /// and the RTC room's local frames pass their own sender through. Frames routed through
        /// OnVideoFrameArrived pass the VideoProvider for Expert, but this object for the other
        /// roles.
        /// </summary>
        public event EventHandler<VideoFrameData> ExpertVideoFrameArrived;
        public event EventHandler<VideoFrameData> PrimaryVideoFrameArrived;
        public event EventHandler<VideoFrameData> ConsultationExpertVideoFrameArrived;
        public event EventHandler<VideoFrameData> AdministratorVideoFrameArrived;
        /// <summary>
        /// Raised both by the player handlers and by the RTC merged-channel path, so subscribers
        /// see the same events whichever transport carries the terminal.
        /// </summary>
        public event EventHandler<VideoFrameData> TerminalImageFrameArrived;
        public event EventHandler<VideoFrameData> TerminalCameraFrameArrived;
        public event EventHandler<RefreshStatus> TerminalRefreshCaseHappened;
        public event EventHandler<LiveStatusData> CameraLiveStatusChanged;
        public event EventHandler<LiveStatusData> TerminalLiveStatusChanged;
        /// <summary>
        /// Carries the user id and the reason code unchanged from the RTC room.
        /// </summary>
        public event Action<string, int> RemoteUserLeaveRoomArrived;
        public event EventHandler CloseMeeting;
        public event EventHandler<CollectionChangedArgs<VideoProvider>> VideoProvidersChanged;
	    public event Action TryToReconnect;

        /// <summary>
        /// A single reused frame object for terminal images on the RTC path. ResizeVideoFrameData
        /// overwrites its fields in place, so subscribers receive the same instance on every frame
        /// and see its contents change afterwards.
        /// </summary>
        private VideoFrameData _terminalVideoFrameData;
        private VideoFrameData _cameraVideoFrameData;
        /// <summary>
        /// Holds the cropped terminal-only image when the merged frame carries no camera part. It
        /// is allocated on first use and resized whenever the terminal's width or height changes.
        /// </summary>
        private byte[] rtcTerminalLiveDataBuffer = null;
        /// <summary>
        /// Throttles error logging in OnRtcRemoteVideoFrameArrived to one entry while it is
        /// non-zero. It goes back to zero only when a call reaches the reset at the end of the try
        /// block; early returns leave it as it was.
        /// </summary>
        private int _imagePreviewErrorLogCount = 0;
        private int _videoBufferSize;
        private int _audioBufferSize;
        /// <summary>
        /// Serializes SwitchCamera, Mute, MuteVideo and ConnectTerminalRoom against each other.
        /// Setup, teardown and the frame handlers do not take it.
        /// </summary>
        private object _lock = new object();
        private TerminalLiveDataBytes _terminalLiveDataBytes = new TerminalLiveDataBytes();
        /// <summary>
        /// Splits a merged terminal-plus-camera frame into separate TerminalData and CameraData
        /// arrays through Update. The results are read back right after the split for each frame.
        /// </summary>
        private TerminalLiveDataBytes _termialliveDataBytes = new TerminalLiveDataBytes();
        /// <summary>
        /// Resolves every manager from the AppManager singleton, so those managers must already be
        /// registered when an instance is constructed.
        /// </summary>
        public MeetingLiveVideoProvider()
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
			_vCloudClientManger = AppManager.Instance.GetManager<IvCloudClientManager>();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _liveUSManager = AppManager.Instance.GetManager<ILiveUSManager>();
            _terminalLiveStatusWatcher = _vCloudClientManger.LiveWatcher.GetWatcher(FeatureSource.Community);
            _videoProviders = new NotificationList<VideoProvider>(OnVideoProviderChanged);

            // The null-conditional access and the null-coalescing operator give 300 and 200 when a
            // parameter is missing or its lookup returns null.
            _videoBufferSize = _systemManager.GetParameter<IntParameter>("VideoBufferSize")?.Value ?? 300;
            _audioBufferSize = _systemManager.GetParameter<IntParameter>("AudioBufferSize")?.Value ?? 200;
        }

        /// <summary>
        /// Every terminal image, whether from a player or from the RTC path, passes through here
        /// and calls Watch on the watcher before being re-raised with this object as sender.
        /// </summary>
        private void OnTerminalVideoFrameArrived(object sender, VideoFrameData e)
        {
            _terminalLiveStatusWatcher.Watch();
            TerminalImageFrameArrived?.Invoke(this, e);
        }

        private void OnTerminalCameraFrameArrived(object sender, VideoFrameData e)
        {
            _terminalLiveStatusWatcher.Watch();
            TerminalCameraFrameArrived?.Invoke(this, e);
        }

        /// <summary>
        /// These two status handlers re-raise with the player's own sender instead of this object.
        /// </summary>
        private void OnTerminalVideoStatusChanged(object sender, LiveStatusData e)
        {
            TerminalLiveStatusChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Returns null when no terminal player is assigned, including while the terminal is being
        /// shown over RTC.
        /// </summary>
        public TerminalInfo GetCurrentLivingTerminalInfo()
        {
            return _terminalPlayer?.Terminal;
        }

        private void OnCameraVideoStatusChanged(object sender, LiveStatusData e)
        {
            CameraLiveStatusChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Only Fail, ImageTimeoutDuringLiving and TerminalRoomClosed are acted on; any other
        /// status is ignored. The terminal is closed before subscribers are told, so handlers of
        /// TerminalRefreshCaseHappened already see it closed.
        /// </summary>
        private void OnRefreshCaseHappened(object sender, RefreshStatus e)
        {
            switch (e)
            {
                case RefreshStatus.Fail:
                case RefreshStatus.ImageTimeoutDuringLiving:
                case RefreshStatus.TerminalRoomClosed:
                    CloseTerminal();
                    TerminalRefreshCaseHappened?.Invoke(sender, e);
                    break;
            }
        }

        /// <summary>
        /// Routes each remote room frame by its UserId. If it comes from the consultation's
        /// terminal on a merged channel, the frame is cropped, split or passed through as terminal
        /// and camera images according to the enabled flags. Otherwise a member provider with that
        /// id gets it by role, and on a non-merged terminal the terminal id or camera id match
        /// sends it to the terminal events. Any exception is caught, and only the first in a row is
        /// logged.
        /// </summary>
        private void OnRtcRemoteVideoFrameArrived(object sender, RemoteVideoFrameData e)
        {
            try
            {
                // With no consultation set, frames are dropped, but the log counter below is still
                // reset.
                if(_consultationInfo!=null)
                {
                    var terminal = _consultationInfo.TerminalInfo;
                    // On a merged channel the terminal sends one stream whose rows hold the
                    // terminal image and, when enabled, the camera image next to it.
                    if (terminal != null && terminal.Id == e.UserId && terminal.IsMergeChannel)
                    {
                        _terminalLiveStatusWatcher.Watch();

                        var data = e.Data;
                        var terminalWidth = terminal.TerminalWidth;
                        var terminalHeight = terminal.TerminalHeight;
                        int cameraWidth = terminal.CameraWidth;
                        int cameraHeight = terminal.CameraHeight;

                        // Four bytes per pixel. For example, a 1280×720 terminal gives 1280 × 720
                        // × 4 = 3,686,400 bytes; a 640×480 camera gives 1,228,800 bytes.
                        var terminalArrayLength = terminalWidth * terminalHeight * 4;
                        var cameraArrayLength = cameraWidth * cameraHeight * 4;

                        // With both parts enabled, Update receives both lengths, the terminal size
                        // and the full frame width used as the row stride, and fills TerminalData
                        // and CameraData. The code then falls through to the emitting block below.
                        if (terminal.CameraLiveEnabled && terminal.TerminalLiveEnabled)
                        {
                            _termialliveDataBytes.Update(data.Data, terminalArrayLength, cameraArrayLength, terminalWidth, terminalHeight, data.Width);
                        }
                        else if(terminal.CameraLiveEnabled)
                        {
                            // With only the camera enabled, the whole incoming frame is forwarded
                            // as the camera image without cropping, and the log counter reset is
                            // skipped.
                            OnTerminalCameraFrameArrived(sender, e.Data);
                            return;
                        }
                        else if (terminal.TerminalLiveEnabled)
                        {
                            // With only the terminal enabled, the left usWidth pixels of each
                            // source row are copied. For example, with data.Width 1920 and usWidth
                            // 1280, row 2 is read from byte 2×1920×4 = 15,360 and written at
                            // 2×1280×4 = 10,240, 5,120 bytes per row.
                            var usWidth = terminal.TerminalWidth;
                            var usHeight = terminal.TerminalHeight;
                            
                            var usArrayLength = usWidth * usHeight * 4;
                            // Array.Resize swaps in a new array. Frame objects emitted earlier
                            // keep a reference to the old array and keep its last contents.
                            if (rtcTerminalLiveDataBuffer == null)
                            {
                                rtcTerminalLiveDataBuffer = new byte[usArrayLength];
                            }
                            else if (usArrayLength != rtcTerminalLiveDataBuffer.Length)
                            {
                                Array.Resize(ref rtcTerminalLiveDataBuffer, usArrayLength);
                            }
                            if (rtcTerminalLiveDataBuffer.Length >= usArrayLength)
                            {
                                // Each row writes its own non-overlapping slice of the
                                // destination, so the rows can be copied in parallel without
                                // locking.
                                Parallel.For(0, usHeight, row =>
                                {
                                    Array.Copy(data.Data, row * data.Width * 4, rtcTerminalLiveDataBuffer, row * usWidth * 4, usWidth * 4);
                                });
                            }
                            else
                            {
                                // The counter is incremented here as well, so this message and the
                                // one in the catch block share the same once-only limit.
                                if (_imagePreviewErrorLogCount++ < 1)
                                {
                                    Logger.WriteLineError("rtcTerminalLiveDataBuffer is small than terminal data size, "
                                        + $"terminal width:{terminal.TerminalWidth}, terminal height:{terminal.TerminalHeight}"
                                        + $",terminal array length:{usArrayLength} "
                                        + $"destination array length: {rtcTerminalLiveDataBuffer.Length}, data size: {data.Width}*{data.Height}"
                                    );
                                }
                            }

                            // ImageData is cleared on this path because the cropped buffer has no
                            // matching image object.
                            ResizeVideoFrameData(ref _terminalVideoFrameData, usWidth, usHeight, rtcTerminalLiveDataBuffer, null, e.UserId);
                            OnTerminalVideoFrameArrived(sender, _terminalVideoFrameData);
                            return;
                        }

                        // Reached when both flags are set, and also when neither is. In the second
                        // case the arrays are whatever the last Update left, and the camera image
                        // is skipped because isCameraOpened is false.
                        var terminalData = _termialliveDataBytes.TerminalData;
                        var cameraData = _termialliveDataBytes.CameraData;

                        var isCameraOpened = terminal.CameraLiveEnabled;
                        if (terminalData != null)
                        {
                            // The merged frame's ImageData travels with the terminal image only,
                            // not with the camera image.
                            ResizeVideoFrameData(ref _terminalVideoFrameData, terminalWidth, terminalHeight, terminalData, data.ImageData, e.UserId);
                            OnTerminalVideoFrameArrived(sender, _terminalVideoFrameData);
                        }

                        if (isCameraOpened)
                        {
                            // Unlike the terminal image, the camera image gets a new
                            // VideoFrameData on every frame, with Key set to the sender id.
                            OnTerminalCameraFrameArrived(sender, new VideoFrameData(cameraWidth, cameraHeight, cameraData) { Key = e.UserId });
                        }
                    }
                    else
                    {
                        // The member lookup comes first, so a member whose id equals the
                        // terminal's still gets the frame as a member frame.
                        var videoProvider = _videoProviders.FirstOrDefault(f => f.AccountId == e.UserId);
                        if (videoProvider != null)
                        {
                            OnVideoFrameArrived(videoProvider, e.Data);
                        }
                        else if (!terminal.IsMergeChannel)
                        {
                            // On separate channels the terminal and its camera join the room as
                            // distinct users. The watcher is stopped on this path, and the call
                            // through OnTerminalVideoFrameArrived then calls Watch on it again.
                            if (terminal.Id == e.UserId)
                            {
                                _terminalLiveStatusWatcher.Stop();
                                OnTerminalVideoFrameArrived(sender, e.Data);
                            }
                            if (terminal.CameraId == e.UserId)
                            {
                                _terminalLiveStatusWatcher.Stop();
                                OnTerminalCameraFrameArrived(sender, e.Data);
                                // A camera frame returns before the counter reset, while a
                                // terminal frame continues to it.
                                return;
                            }
                        }
                    }
                }

                // Re-arms the once-only error log after a call that got this far without throwing.
                _imagePreviewErrorLogCount = 0;                    

            }
            catch (Exception ex)
            {
                // Logs the buffer and frame sizes along with the exception, but only when the
                // counter was zero before this increment.
                if (_imagePreviewErrorLogCount++ < 1)
                {
                    Logger.WriteLineError($"destination array length: {rtcTerminalLiveDataBuffer?.Length}, data size: {e?.Data?.Width}*{e?.Data?.Height}");
                    Logger.WriteLineError($"OnRtcRemoteVideoFrameArrived ex：{ex}");
                }
            }
        }

        /// <summary>
        /// Roles other than the four listed have no event, so their frames are dropped. Only the
        /// Expert case passes the provider as sender.
        /// </summary>
        private void OnVideoFrameArrived(VideoProvider meetingMemberInfo, VideoFrameData e)
        {
            switch (meetingMemberInfo.MeetingRoleType)
            {
                case MeetingRoleType.Expert:
                    ExpertVideoFrameArrived?.Invoke(meetingMemberInfo, e);
                    break;
                case MeetingRoleType.Patient://主刀医生
                    PrimaryVideoFrameArrived?.Invoke(this, e);
                    break;
                case MeetingRoleType.ConsultationExpert:
                    ConsultationExpertVideoFrameArrived?.Invoke(this, e);
                    break;
                case MeetingRoleType.Administrator:
                    AdministratorVideoFrameArrived?.Invoke(this, e);
                    break;
            }
        }

        /// <summary>
        /// On EnterRoomFailed, the calling thread sleeps 5 s three times and shows the hint on the
        /// main dispatcher after each sleep. Subscribers are therefore notified only after about 15
        /// s. Other error codes are forwarded at once.
        /// </summary>
        private void OnTRTCRoomEnterErrorHappened(object sender, TRTCRoomErrorEnum e)
        {
            if (e == TRTCErrorEnum.EnterRoomFailed)
            {
                var i = 0;
                var hintVisiableManager = AppManager.Instance.GetManager<IUIManager>();
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                while (i < 3)
                {
                    Thread.Sleep(5000);
                    i++;
                    platformManager.MainDispatcher.Invoke(() =>
                    {
                        hintVisiableManager.ShowHintMessage("EnterRoomFailedTip");
                    });
                }
            }
            OnTRTCRoomEnterError?.Invoke(sender, e);
        }

        /// <summary>
        /// Gives subscribers this object as sender instead of the list.
        /// </summary>
        private void OnVideoProviderChanged(object sender, CollectionChangedArgs<VideoProvider> e)
            => VideoProvidersChanged?.Invoke(this, e);

        /// <summary>
        /// Builds the frame object on the first call and afterwards overwrites it field by field.
        /// The ref parameter lets the first call store the new object in the caller's field. The
        /// data array is stored by reference, not copied.
        /// </summary>
        private void ResizeVideoFrameData(ref VideoFrameData videoFrameData, int width, int height, byte[] data, object imageData = null, string terminalId = null)
        {
            if (videoFrameData == null)
            {
                videoFrameData = new VideoFrameData(width, height, data)
                {
                    ImageData = imageData,
                    Key = terminalId
                };
            }
            else
            {
                videoFrameData.Key = terminalId;
                videoFrameData.Width = width;
                videoFrameData.Height = height;
                videoFrameData.Data = data;
                videoFrameData.ImageData = imageData;
            }
        }

        /// <summary>
        /// Sets the consultation and protocol, then does all setup once per meeting. On RTC it
        /// creates providers and enters the room; on RTMP it creates the local pusher and remote
        /// pulls. It then starts the terminal feed, and only at the end sets IsMeeting. The two
        /// loops run on the thread pool, so _videoProviders changes and their notifications happen
        /// off the calling thread.
        /// </summary>
        public async Task StartConsultationVideo(ConsultationInfo consultationInfo)
        {
            // The consultation and protocol are replaced even when IsMeeting is already true and
            // the rest of the method is skipped.
            _consultationInfo = consultationInfo;
            // Ids are copied to a list first, and each member is looked up again by id. With
            // duplicate ids, the first matching member is used each time.
            var meetingMemberIds = _consultationInfo.MeetingMemberInfos.Select(f => f.Id).ToList();
            var accountManager = AppManager.Instance.GetManager<IAccountManager>();
            var accountId = accountManager.CurrentAccountDetail.Id;
            var terminal = _consultationInfo.TerminalInfo;

            _liveProtocol = _consultationInfo.LiveProtocol;
            if (!IsMeeting)
            {
                    if (_liveProtocol == LiveProtocol.TencentTRTC)
                    {
                        await Task.Run(() =>
                        {
                            // If the consultation is not Pushing, no RTC provider or room is set
                            // up, yet the terminal step still runs and IsMeeting still becomes
                            // true.
                            if (_consultationInfo.State == LiveStates.Pushing)
                            {
                                var isRoomEntered = false;
                                foreach (var meetingMemberId in meetingMemberIds)
                                {
                                    var meetingMember = _consultationInfo.MeetingMemberInfos.FirstOrDefault(f => f.Id == meetingMemberId);
                                    if (meetingMember != null)
                                    {
                                        // The room is created and entered only while handling an
                                        // Expert member that has no provider yet. Only the first
                                        // such member creates and enters the room.
                                        if (meetingMember.RoleType == MeetingRoleType.Expert)
                                        {
                                            if (_videoProviders.FirstOrDefault(f => f.AccountId == meetingMember.Id) == null)
                                            {
                                                _videoProviders.Add(new RtcVideoProvider
                                                {
                                                    AccountId = meetingMember.Id,
                                                    DisplayName = meetingMember.DisplayName,
                                                    States = meetingMember.State.ToString(),
                                                    MeetingRoleType = meetingMember.RoleType
                                                });

                                                // The room is entered as the current account, but
                                                // with the UserSign of the Expert member being
                                                // handled.
                                                var userSign = meetingMember.UserSign;
                                                var integerRoomId = _consultationInfo.IntegerRoomId;
                                                var appId = _consultationInfo.AppId;
                                                var mode = LiveTalkingMode.Double;
                                                if (!isRoomEntered)
                                                {
                                                    // All room handlers are attached before Enter, so
                                                    // events the room raises from Enter onward reach
                                                    // this class. Local frames are always routed as
                                                    // Expert on this path.
                                                    _rtcRoom = _platformManager.LivePlayManager.CreateRtcRoom();
                                                    _rtcRoom.LocalVideoFrameArrived += OnExpertVideoFrameArrived;
                                                    _rtcRoom.RemoteVideoFrameArrived += OnRtcRemoteVideoFrameArrived;
                                                    _rtcRoom.OnTRTCRoomEnterError += OnTRTCRoomEnterErrorHappened;
                                                    _rtcRoom.RemoteUserLeaveRoomArrived += OnRemoteUserLeaveRoomArrived;
                                                    _rtcRoom.TryToReconnect += OnTryToReconnect;
                                                    _rtcRoom.Enter(accountId, true, integerRoomId, mode, userSign, appId);
                                                    isRoomEntered = true;
                                                    Logger.WriteLineInfo($"{accountManager.CurrentAccountDetail.Name} enterred room {integerRoomId}");
                                                }
                                            }
                                            else
                                            {
                                                // An Expert that already has a provider only gets
                                                // its name and state refreshed; the room is not
                                                // re-entered.
                                                var remoteUser = _videoProviders.FirstOrDefault(f => f.AccountId == meetingMember.Id);
                                                remoteUser.DisplayName = meetingMember.DisplayName;
                                                remoteUser.States = meetingMember.State.ToString();
                                            }
                                        }
                                        else
                                        {
                                            // Non-Expert members get a placeholder RTC provider,
                                            // which later receives frames by UserId through
                                            // OnRtcRemoteVideoFrameArrived.
                                            var userVideoProvider = _videoProviders.FirstOrDefault(f => f.AccountId == meetingMember.Id);
                                            if (userVideoProvider == null)
                                            {
                                                _videoProviders.Add(new RtcVideoProvider
                                                {
                                                    AccountId = meetingMember.Id,
                                                    DisplayName = meetingMember.DisplayName,
                                                    States = meetingMember.State.ToString(),
                                                    MeetingRoleType = meetingMember.RoleType
                                                });
                                            }
                                            else
                                            {
                                                userVideoProvider.DisplayName = meetingMember.DisplayName;
                                                userVideoProvider.States = meetingMember.State.ToString();
                                            }
                                        }
                                    }
                                }
                            }
                        });
                    }
                    else if (_liveProtocol == LiveProtocol.Rtmp)
                    {
                        await Task.Run(() =>
                        {
                            // On RTMP, only the current account pushes; every other member becomes
                            // a pull provider through CreateRtmpPull.
                            foreach (var memberId in meetingMemberIds)
                            {
                                var meetingMember = _consultationInfo.MeetingMemberInfos.FirstOrDefault(f => f.Id == memberId);
                                if (meetingMember != null)
                                {
                                    if (meetingMember.Id == accountId)
                                    {
                                        var videoProvider = _videoProviders.FirstOrDefault(f => f.AccountId == meetingMember.Id);
                                        if (videoProvider == null)
                                        {
                                            // The camera comes from the SystemCamera setting. The
                                            // microphone is the device whose Id equals SystemMIC,
                                            // or the first device when the setting is empty. The
                                            // index is -1 when there is no DeviceManager.
                                            var systemCameraSetting = _systemManager.GetParameter<StringParameter>("SystemCamera");
                                            var audioDeviceSetting = _systemManager.GetParameter<EnumStringParameter>("SystemMIC");
                                            var systemAudioDevice = string.IsNullOrEmpty(audioDeviceSetting?.Value)
                                                ? _platformManager.DeviceManager?.MicDevices.FirstOrDefault()
                                                : _platformManager.DeviceManager?.MicDevices.FirstOrDefault(c => c.Id == audioDeviceSetting?.Value);
                                            Logger.WriteLineInfo(" SystemMIC is :" + systemAudioDevice?.Id);
                                            var audioIndex = _platformManager.DeviceManager?.MicDevices.IndexOf(systemAudioDevice) ?? -1;
                                            try
                                            {
                                                // DisplayName is set to the account id, not to the
                                                // member's display name.
                                                rtmpVideoPusher = new RtmpVideoPusher(systemCameraSetting?.Value, audioIndex, meetingMember.PushUrl)
                                                {
                                                    AccountId = accountId,
                                                    DisplayName = accountId,
                                                    States = meetingMember.State.ToString(),
                                                    MeetingRoleType = meetingMember.RoleType
                                                };

                                                // The pusher's own preview frames go to the event
                                                // for the current account's role; a role outside
                                                // these four gets no subscription.
                                                if (meetingMember.RoleType == MeetingRoleType.Expert)
                                                {
                                                    rtmpVideoPusher.VideoFrameArrived += OnExpertVideoFrameArrived;
                                                }
                                                else if (meetingMember.RoleType == MeetingRoleType.Patient)
                                                {
                                                    rtmpVideoPusher.VideoFrameArrived += OnPrimaryVideoFrameArrived;
                                                }
                                                else if (meetingMember.RoleType == MeetingRoleType.ConsultationExpert)
                                                {
                                                    rtmpVideoPusher.VideoFrameArrived += OnConsultationExpertVideoFrameArrived;
                                                }
                                                else if (meetingMember.RoleType == MeetingRoleType.Administrator)
                                                {
                                                    rtmpVideoPusher.VideoFrameArrived += OnAdministratorVideoFrameArrived;
                                                }

                                                // The pusher is listed with the other providers so
                                                // that hangup and reject dispose it with them.
                                                _videoProviders.Add(rtmpVideoPusher);

                                                // Offlined and the connection keeper are attached
                                                // only when the member is already Pushing. Offlined
                                                // then raises CloseMeeting.
                                                if (meetingMember.State == LiveStates.Pushing)
                                                {
                                                    rtmpVideoPusher.Offlined += OnOfflined;
                                                    rtmpVideoPusher.StartChatConnectionKeeper(_consultationInfo.RoomId, accountId);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // A failure creating the pusher is logged, and no
                                                // provider is added if it happens before Add. The
                                                // hint appears only when no camera is configured,
                                                // and setup continues with the remaining members.
                                                Logger.WriteLineError($"Exception happened while play rtmp{ex}");
                                                var systemManager = AppManager.Instance.GetManager<ISystemManager>();
                                                if (string.IsNullOrEmpty(systemCameraSetting?.Value))
                                                {
                                                    AppManager.Instance.GetManager<IUIManager>().ShowHintMessage("DeviceIsNotConnected");
                                                }
                                            }
                                        }
                                        else if (videoProvider is RtmpVideoPusher rtmpVideoPusher)
                                        {
                                            // The pattern variable named rtmpVideoPusher is a
                                            // local that hides the field, so the field is not
                                            // reassigned here; only the URL and state of the
                                            // existing pusher change.
                                            rtmpVideoPusher.PushUrl = meetingMember.PushUrl;
                                            rtmpVideoPusher.States = meetingMember.State.ToString();
                                        }
                                    }
                                    else
                                    {
                                        // A repeat call for a member that already has a pull
                                        // provider only refreshes its URL and state.
                                        CreateRtmpPull(meetingMember);
                                    }
                                }
                            }
                        });
                    }

                // The terminal feed is set up after the member setup for both protocols, and only
                // when TerminalInfo is present and the terminal is Pushing.
                if (terminal != null)
                {
                    // On RTC the terminal is shown through the meeting room itself: IsSupportRtc
                    // is set, the terminal's room is connected, and the watcher is armed instead
                    // of a player being created.
                    if (terminal.TerminalLiveProtocol == LiveProtocol.TencentTRTC && terminal.State == LiveStates.Pushing)
                    {
                        Logger.WriteLineInfo("Wait for terminal state arriving, then start cross-room communication");
                        terminal.IsSupportRtc = true;
                        if (terminal.State == LiveStates.Pushing)
                        {
                            Logger.WriteLineInfo($"Connect terminal room when already pushing- {terminal.IntegerRoomId}-{terminal.Id}");
                            // DoConnectOtherRtcRoom can sleep 5 s on the thread that resumes after
                            // the awaits above.
                            DoConnectOtherRtcRoom((uint)terminal.IntegerRoomId, terminal.Id);
                        }
                        if (terminal.State != LiveStates.Stopped && terminal.State != LiveStates.Preparing)
                        {
                            // The Recipient role is passed as the start-timeout-check argument, so
                            // only a Recipient starts the watcher's timeout check; other roles
                            // just get the refresh subscription.
                            var isManuallyRetry = _consultationInfo?.ChatRole == ChatRole.Recipient;
                            ResetTheTerminalLiveStatusWatcher(isManuallyRetry, true);
                        }
                    }
                    else if (terminal.TerminalLiveProtocol == LiveProtocol.Rtmp && terminal.State == LiveStates.Pushing)
                    {
                        // On RTMP a merged terminal gets one single-channel player and a separated
                        // one gets a dual-channel player. The TerminalPlayer setter then
                        // subscribes the frame handlers and the watcher.
                        FeatureSource source = FeatureSource.Community;
                        string terminlaUrl = terminal.TerminalUrl;
                        if (terminal.IsMergeChannel)
                        {
                            TerminalPlayer = new UsSingleChannelPlayer(terminal, terminlaUrl, source, LiveProtocol.Rtmp);
                            Logger.WriteLineInfo($"{terminal?.Name}: play single channel success,{terminlaUrl}");
                        }
                        else
                        {
                            string cameraUrl = terminal.CameraUrl;
                            TerminalPlayer = new UsDualChannelPlayer(terminal, terminlaUrl, cameraUrl, source);
                            Logger.WriteLineInfo($"{terminal?.Name}: play dual channel success,terminal url {terminlaUrl},camara url {cameraUrl}");
                        }
                    }
                }

                // From here on, further calls to this method skip all setup until HangupAsync
                // clears the flag.
                IsMeeting = true;
            }
        }

        /// <summary>
        /// Forwards the room's leave notice with the same arguments.
        /// </summary>
        private void OnRemoteUserLeaveRoomArrived(string userId, int reason)
        {
            RemoteUserLeaveRoomArrived?.Invoke(userId, reason);
        }

        /// <summary>
        /// Adds or refreshes one member outside of setup. RTMP members get a pull provider; any
        /// other protocol, including the default before setup, gets an RTC placeholder provider or
        /// a name and state refresh.
        /// </summary>
        public void AddMeetingMember(MeetingMemberInfo meetingMember)
        {
            if (_liveProtocol == LiveProtocol.Rtmp)
            {
                CreateRtmpPull(meetingMember);
            }
            else
            {
                var userProvider = _videoProviders.FirstOrDefault(f => f.AccountId == meetingMember.Id);
                if (userProvider == null)
                {
                    _videoProviders.Add(
                        new RtcVideoProvider
                        {
                            AccountId = meetingMember.Id,
                            DisplayName = meetingMember.DisplayName,
                            States = meetingMember.State.ToString(),
                            MeetingRoleType = meetingMember.RoleType
                        });
                }
                else
                {
                    userProvider.DisplayName = meetingMember.DisplayName;
                    userProvider.States = meetingMember.State.ToString();
                }
            }
        }

        /// <summary>
        /// Applies each Add or Delete entry of a member notification; other operation types are
        /// skipped, and a protocol other than RTC or RTMP ignores the whole notification. Delete
        /// disposes the provider before removing it, so the list never holds a disposed provider.
        /// </summary>
        public void MeetingMemberChange(MeetingMemberNotification meetingChangeMember)
        {
            var members = meetingChangeMember.Members;
            // On RTC, adding or removing a provider does not touch the room; frames simply start
            // or stop finding a matching provider.
            if (_liveProtocol == LiveProtocol.TencentTRTC)
            {
                foreach (var member in members)
                {
                    if (member.OperationType == ClientMessageOperationType.Add)
                    {
                        var userProvider = _videoProviders.FirstOrDefault(f => f.AccountId == member.Id);
                        if (userProvider == null)
                        {
                            _videoProviders.Add(
                                new RtcVideoProvider
                                {
                                    AccountId = member.Id,
                                    DisplayName = member.DisplayName,
                                    States = member.State.ToString(),
                                    MeetingRoleType = member.RoleType
                                });
                        }
                        else
                        {
                            userProvider.DisplayName = member.DisplayName;
                            userProvider.States = member.State.ToString();
                        }
                    }
                    else if (member.OperationType == ClientMessageOperationType.Delete)
                    {
                        // Nothing happens when the id has no provider, so a repeated Delete is
                        // harmless.
                        var videoProvider = _videoProviders.FirstOrDefault(f => f.AccountId == member.Id);
                        if (videoProvider != null)
                        {
                            videoProvider.Dispose();
                            _videoProviders.Remove(videoProvider);
                        }
                    }
                }
            }
            else if (_liveProtocol == LiveProtocol.Rtmp)
            {
                foreach (var member in members)
                {
                    if (member.OperationType == ClientMessageOperationType.Add)
                    {
                        // The notification member is copied into a MeetingMemberInfo because
                        // CreateRtmpPull takes that type. CreateRtmpPull reads only Id, RoleType,
                        // State and PullRtmpUrl from it.
                        var meetingMember = new MeetingMemberInfo
                        {
                            OperationType = member.OperationType,
                            RoleType = member.RoleType,
                            RoomId = member.RoomId,
                            LoginSource = member.LoginSource,
                            State = member.State,
                            Id = member.Id,
                            Name = member.Name,
                            DisplayName = member.DisplayName,
                            Avatar = member.Avatar,
                            UserSign = member.UserSign,
                            PushUrl = member.PushUrl,
                            PullRtmpUrl = member.PullRtmpUrl,
                            PullFlvUrl = member.PullFlvUrl,
                            PullHlsUrl = member.PullHlsUrl
                        };
                        CreateRtmpPull(meetingMember);
                    }
                    else if (member.OperationType == ClientMessageOperationType.Delete)
                    {
                        var videoProvider = _videoProviders.FirstOrDefault(f => f.AccountId == member.Id);
                        if (videoProvider != null)
                        {
                            videoProvider.Dispose();
                            _videoProviders.Remove(videoProvider);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a pull provider for a member without one and subscribes its frames to the event
        /// for the member's role; a role outside the four gets no subscription. An existing
        /// RtmpVideoProvider gets its URL and state refreshed. An existing provider of another
        /// type, such as the local pusher, is left as it is.
        /// </summary>
        private void CreateRtmpPull(MeetingMemberInfo meetingMember)
        {
            var userProvider = _videoProviders.FirstOrDefault(f => f.AccountId == meetingMember.Id);
            if (userProvider == null)
            {
                var rtmpProvider = new RtmpVideoProvider(meetingMember.PullRtmpUrl)
                {
                    AccountId = meetingMember.Id,
                    MeetingRoleType = meetingMember.RoleType
                };

                switch (meetingMember.RoleType)
                {
                    case MeetingRoleType.Expert:
                        rtmpProvider.VideoFrameArrived += OnExpertVideoFrameArrived;
                        break;
                    case MeetingRoleType.Patient://主刀医生
                        rtmpProvider.VideoFrameArrived += OnPrimaryVideoFrameArrived;
                        break;
                    case MeetingRoleType.ConsultationExpert:
                        rtmpProvider.VideoFrameArrived += OnConsultationExpertVideoFrameArrived;
                        break;
                    case MeetingRoleType.Administrator:
                        rtmpProvider.VideoFrameArrived += OnAdministratorVideoFrameArrived;
                        break;
                }
                _videoProviders.Add(rtmpProvider);
            }
            else if (userProvider is RtmpVideoProvider rtmpVideoProvider)
            {
                rtmpVideoProvider.PullUrl = meetingMember.PullRtmpUrl;
                rtmpVideoProvider.States = meetingMember.State.ToString();
            }
        }

        /// <summary>
        /// These four forwarders keep the provider's or room's sender, unlike OnVideoFrameArrived,
        /// which sends this object for most roles.
        /// </summary>
        private void OnAdministratorVideoFrameArrived(object sender, VideoFrameData e)
        {
            AdministratorVideoFrameArrived?.Invoke(sender, e);
        }

        private void OnPrimaryVideoFrameArrived(object sender, VideoFrameData e)
        {
            PrimaryVideoFrameArrived?.Invoke(sender, e);
        }

        private void OnExpertVideoFrameArrived(object sender, VideoFrameData e)
        {
            ExpertVideoFrameArrived?.Invoke(sender, e);
        }

        private void OnConsultationExpertVideoFrameArrived(object sender, VideoFrameData e)
        {
            ConsultationExpertVideoFrameArrived?.Invoke(sender, e);
        }

        /// <summary>
        /// Runs synchronously despite its name and has no IsMeeting guard, so a second call repeats
        /// setup. On RTC the room is created and entered for the current account when it has no
        /// provider yet; on RTMP the same pusher and pull logic as StartConsultationVideo runs.
        /// Exceptions are logged and swallowed, leaving whatever state was already set.
        /// </summary>
        public void AcceptAsync(ConsultationInfo e)
        {
            try
            {
                // The flag is set before any work, so HangupAsync will tear down even if setup
                // below throws partway.
                IsMeeting = true;

                var accountId = _accountManager.CurrentAccountDetail.Id;
                _liveProtocol = e.LiveProtocol;
                _consultationInfo = e;

                var terminal = e.TerminalInfo;

                // Unlike StartConsultationVideo, this branch does not depend on the consultation
                // being Pushing.
                if (_liveProtocol == LiveProtocol.TencentTRTC)
                {
                    foreach (var memberId in e.MeetingMemberInfos.Select(f => f.Id).ToList())
                    {
                        var meetingMember = e.MeetingMemberInfos.FirstOrDefault(f => f.Id == memberId);
                        if (meetingMember != null)
                        {
                            if (meetingMember.Id == accountId)
                            {
                                var videoProvider = _videoProviders.FirstOrDefault(f => f.AccountId == meetingMember.Id);
                                if (videoProvider == null)
                                {
                                    _videoProviders.Add(
                                        new RtcVideoProvider
                                        {
                                            AccountId = meetingMember.Id,
                                            DisplayName = meetingMember.DisplayName,
                                            States = meetingMember.State.ToString(),
                                            MeetingRoleType = meetingMember.RoleType
                                        });

                                    // Looks up the current account's member again to read its
                                    // UserSign. With unique ids this is the same member as
                                    // meetingMember.
                                    var informationMeetingMember = e.MeetingMemberInfos.FirstOrDefault(x => x.Id == accountId);
                                    if (informationMeetingMember != null)
                                    {
                                        var userSign = informationMeetingMember.UserSign;
                                        var integerRoomId = e.IntegerRoomId;
                                        var appId = e.AppId;
                                        var mode = LiveTalkingMode.Double;
                                        _rtcRoom = _platformManager.LivePlayManager.CreateRtcRoom();
                                        // An Expert role has no case here, so its local frames are
                                        // not subscribed on this path.
                                        switch (meetingMember.RoleType)
                                        {
                                            case MeetingRoleType.Patient:
                                                _rtcRoom.LocalVideoFrameArrived += OnPrimaryVideoFrameArrived;
                                                break;
                                            case MeetingRoleType.ConsultationExpert:
                                                _rtcRoom.LocalVideoFrameArrived += OnConsultationExpertVideoFrameArrived;
                                                break;
                                            case MeetingRoleType.Administrator:
                                                _rtcRoom.LocalVideoFrameArrived += OnAdministratorVideoFrameArrived;
                                                break;
                                        }
                                        _rtcRoom.RemoteVideoFrameArrived += OnRtcRemoteVideoFrameArrived;
                                        _rtcRoom.OnTRTCRoomEnterError += OnTRTCRoomEnterErrorHappened;
                                        _rtcRoom.RemoteUserLeaveRoomArrived += OnRemoteUserLeaveRoomArrived;
                                        _rtcRoom.TryToReconnect += OnTryToReconnect;
                                        _rtcRoom.Enter(accountId, true, integerRoomId, mode, userSign, appId);
                                        Logger.WriteLineInfo($"{_accountManager.CurrentAccountDetail.Name} enterred room {integerRoomId}");
                                    }
                                }
                                else
                                {
                                    videoProvider.DisplayName = meetingMember.DisplayName;
                                    videoProvider.States = meetingMember.State.ToString();
                                }
                            }
                            else
                            {
                                var remoteUser = _videoProviders.FirstOrDefault(f => f.AccountId == meetingMember.Id);
                                if (remoteUser == null)
                                {
                                    _videoProviders.Add(
                                        new RtcVideoProvider
                                        {
                                            AccountId = meetingMember.Id,
                                            DisplayName = meetingMember.DisplayName,
                                            States = meetingMember.State.ToString(),
                                            MeetingRoleType = meetingMember.RoleType
                                        });
                                }
                                else
                                {
                                    remoteUser.DisplayName = meetingMember.DisplayName;
                                    remoteUser.States = meetingMember.State.ToString();
                                }
                            }

                            Logger.WriteLineInfo($"recipient:{meetingMember.Id},name:{meetingMember.Name}, State:{meetingMember.State},recipient.RoleType{meetingMember.RoleType} PullRtmpUrl:{meetingMember.PullRtmpUrl}");
                        }

                    }
                }
                else if (_liveProtocol == LiveProtocol.Rtmp)
                {
                    // Same pusher and pull setup as in StartConsultationVideo, except that an
                    // Expert pusher's frames are not subscribed.
                    foreach (var memberId in e.MeetingMemberInfos.Select(f => f.Id).ToList())
                    {
                        var meetingMember = e.MeetingMemberInfos.FirstOrDefault(f => f.Id == memberId);
                        if (meetingMember != null)
                        {
                            if (meetingMember.Id == accountId)
                            {
                                var videoProvider = _videoProviders.FirstOrDefault(f => f.AccountId == meetingMember.Id);
                                if (videoProvider == null)
                                {
                                    var systemCameraSetting = _systemManager.GetParameter<StringParameter>("SystemCamera");
                                    var audioDeviceSetting = _systemManager.GetParameter<EnumStringParameter>("SystemMIC");
                                    var systemAudioDevice = string.IsNullOrEmpty(audioDeviceSetting?.Value)
                                        ? _platformManager.DeviceManager?.MicDevices.FirstOrDefault()
                                        : _platformManager.DeviceManager?.MicDevices.FirstOrDefault(c => c.Id == audioDeviceSetting?.Value);
                                    Logger.WriteLineInfo(" SystemMIC is :" + systemAudioDevice?.Id);
                                    var audioIndex = _platformManager.DeviceManager?.MicDevices.IndexOf(systemAudioDevice) ?? -1;
                                    try
                                    {
                                        rtmpVideoPusher = new RtmpVideoPusher(systemCameraSetting?.Value, audioIndex, meetingMember.PushUrl)
                                        {
                                            AccountId = accountId,
                                            DisplayName = accountId,
                                            States = meetingMember.State.ToString(),
                                            MeetingRoleType = meetingMember.RoleType
                                        };

                                        if (meetingMember.RoleType == MeetingRoleType.Patient)
                                        {
                                            rtmpVideoPusher.VideoFrameArrived += OnPrimaryVideoFrameArrived;
                                        }
                                        else if (meetingMember.RoleType == MeetingRoleType.ConsultationExpert)
                                        {
                                            rtmpVideoPusher.VideoFrameArrived += OnConsultationExpertVideoFrameArrived;
                                        }
                                        else if (meetingMember.RoleType == MeetingRoleType.Administrator)
                                        {
                                            rtmpVideoPusher.VideoFrameArrived += OnAdministratorVideoFrameArrived;
                                        }

                                        _videoProviders.Add(rtmpVideoPusher);

                                        if (meetingMember.State == LiveStates.Pushing)
                                        {
                                            rtmpVideoPusher.Offlined += OnOfflined;
                                            rtmpVideoPusher.StartChatConnectionKeeper(e.RoomId, accountId);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.WriteLineError($"Exception happened while play rtmp{ex}");
                                        var systemManager = AppManager.Instance.GetManager<ISystemManager>();
                                        if (string.IsNullOrEmpty(systemCameraSetting?.Value))
                                        {
                                            AppManager.Instance.GetManager<IUIManager>().ShowHintMessage("DeviceIsNotConnected");
                                        }
                                    }
                                }
                                else if (videoProvider is RtmpVideoPusher rtmpVideoPusher)
                                {
                                    rtmpVideoPusher.PushUrl = meetingMember.PushUrl;
                                    rtmpVideoPusher.States = meetingMember.State.ToString();
                                }
                            }
                            else
                            {
                                CreateRtmpPull(meetingMember);
                            }
                        }
                    }
                }

                // For an RTC terminal this method only arms the watcher; it neither connects the
                // terminal's room nor sets IsSupportRtc.
                if (terminal != null && terminal.TerminalLiveProtocol == LiveProtocol.TencentTRTC && terminal != null && terminal.State == LiveStates.Pushing)
                {
                    if (terminal?.State != LiveStates.Stopped && terminal?.State != LiveStates.Preparing)
                    {
                        var isManuallyRetry = e?.ChatRole == ChatRole.Recipient;
                        ResetTheTerminalLiveStatusWatcher(isManuallyRetry, true);
                    }
                }
                else if (terminal != null && terminal.TerminalLiveProtocol == LiveProtocol.Rtmp && terminal != null && terminal.State == LiveStates.Pushing)
                {
                    FeatureSource source = FeatureSource.Community;
                    string terminlaUrl = terminal.TerminalUrl;
                    if (terminal.IsMergeChannel)
                    {
                        TerminalPlayer = new UsSingleChannelPlayer(terminal, terminlaUrl, source, LiveProtocol.Rtmp);
                        Logger.WriteLineInfo($"{terminal?.Name}: play single channel success,{terminlaUrl}");
                    }
                    else
                    {
                        string cameraUrl = terminal.CameraUrl;
                        TerminalPlayer = new UsDualChannelPlayer(terminal, terminlaUrl, cameraUrl, source);
                        Logger.WriteLineInfo($"{terminal?.Name}: play dual channel success,terminal url {terminlaUrl},camara url {cameraUrl}");
                    }
                }
            } catch (Exception ex) {
                Logger.WriteLineError($"MeetingLiveVideoProvider AcceptAsync error:{ex}");
            }
        }

        /// <summary>
        /// Re-raises the room's reconnect notice with no arguments.
        /// </summary>
        private void OnTryToReconnect()
        {
	        TryToReconnect?.Invoke();
        }

        /// <summary>
        /// A pusher going offline is surfaced as a request to close the whole meeting.
        /// </summary>
        private void OnOfflined(object sender, EventArgs e)
        {
            CloseMeeting?.Invoke(sender, e);
        }

        /// <summary>
        /// Detaches the local-frame handler that matches the current account's role. It finds its
        /// role through the provider list, so it has to run before the list is cleared, and it does
        /// nothing when the account has no provider.
        /// </summary>
        private void CancelRTCAppoint()
        {
            var videoProvider = _videoProviders.FirstOrDefault(f => f.AccountId == _accountManager.CurrentAccountDetail.Id);
            if (videoProvider != null)
            {
                switch (videoProvider.MeetingRoleType)
                {
                    case MeetingRoleType.Expert:
                        _rtcRoom.LocalVideoFrameArrived -= OnExpertVideoFrameArrived;
                        break;
                    case MeetingRoleType.Patient:
                        _rtcRoom.LocalVideoFrameArrived -= OnPrimaryVideoFrameArrived;
                        break;
                    case MeetingRoleType.ConsultationExpert:
                        _rtcRoom.LocalVideoFrameArrived -= OnConsultationExpertVideoFrameArrived;
                        break;
                    case MeetingRoleType.Administrator:
                        _rtcRoom.LocalVideoFrameArrived -= OnAdministratorVideoFrameArrived;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Runs on the thread pool. It removes the given user's provider, and once one provider or
        /// none remains it tears down the rest. For example, with three providers one reject leaves
        /// two and nothing else happens; the next reject leaves one, which triggers the full
        /// teardown.
        /// </summary>
        public async Task RejectMeetingCall(string userId)
        {
            await Task.Run(() =>
            {
                // With an empty list nothing is done, including the terminal player check.
                if (_videoProviders.Count > 0)
                {
                    var videoProvider = _videoProviders.FirstOrDefault(v => v.AccountId == userId);
                    if (_liveProtocol == LiveProtocol.TencentTRTC)
                    {
                        if (videoProvider != null)
                        {
                            videoProvider.Dispose();
                            _videoProviders.Remove(videoProvider);
                        }

                        // CancelRTCAppoint runs before the dispose and clear because it looks up
                        // the current account's provider in this list.
                        if (_videoProviders.Count <= 1)
                        {
                            CancelRTCAppoint();
                            for (var i = _videoProviders.Count - 1; i >= 0; i--)
                            {
                                _videoProviders[i].Dispose();
                            }

                            _videoProviders.Clear();
                            // Only the remote-frame handler is detached before Exit; the other
                            // room handlers stay attached.
                            _rtcRoom.RemoteVideoFrameArrived -= OnRtcRemoteVideoFrameArrived;
                            _rtcRoom.Exit();
                        }
                    }
                    else if (_liveProtocol == LiveProtocol.Rtmp)
                    {
                        if (videoProvider != null)
                        {
                            UnregisterReference(videoProvider);
                            videoProvider.Dispose();
                            _videoProviders.Remove(videoProvider);
                        }

                        if (_videoProviders.Count <= 1)
                        {
                            // Iterating from the end means removing entry i does not shift the
                            // entries still to be visited.
                            for (var i = _videoProviders.Count - 1; i >= 0; i--)
                            {
                                UnregisterReference(_videoProviders[i]);
                                _videoProviders[i].Dispose();
                                _videoProviders.Remove(_videoProviders[i]);
                            }
                        }
                    }

                    // The terminal player is dropped only when no provider is left and the
                    // terminal uses RTMP; an RTC-shown terminal has no player to drop.
                    if (_videoProviders.Count == 0 && _terminalPlayer != null && _terminalPlayer.Terminal.TerminalLiveProtocol == LiveProtocol.Rtmp)
                    {
                        TerminalPlayer = null;
                    }
                }
            });
        }

        /// <summary>
        /// Runs synchronously and only while IsMeeting is true. Clearing the flag first makes
        /// repeated calls, including the one from Dispose, do nothing. It releases the terminal,
        /// then the room or the RTMP providers, and logs any exception at info level instead of
        /// rethrowing.
        /// </summary>
        public void HangupAsync()
        {
            try
            {
                if (IsMeeting)
                {
                    IsMeeting = false;
                    // The terminal is released first, so the watcher is unsubscribed and stopped
                    // even when the provider list is empty.
                    RemoveUsPlayerOnLiveUSManager();
                    if (_videoProviders.Count > 0)
                    {
                        if (_liveProtocol == LiveProtocol.TencentTRTC)
                        {
                            // Handlers are detached and the room exited before providers are
                            // disposed. CancelRTCAppoint still needs the unfilled list to find the
                            // current account's role.
                            CancelRTCAppoint();
                            _rtcRoom.RemoteVideoFrameArrived -= OnRtcRemoteVideoFrameArrived;
                            _rtcRoom.Exit();
                            for (var i = _videoProviders.Count - 1; i >= 0; i--)
                            {
                                _videoProviders[i].Dispose();
                            }

                            _videoProviders.Clear();
                        }
                        else if (_liveProtocol == LiveProtocol.Rtmp)
                        {
                            // Handlers are removed before Dispose, so a disposing provider cannot
                            // raise into this class.
                            for (var i = _videoProviders.Count - 1; i >= 0; i--)
                            {
                                var videoProvider = _videoProviders[i];
                                UnregisterReference(videoProvider);
                                videoProvider.Dispose();
                            }

                            _videoProviders.Clear();
                        }

                        // Sits inside the non-empty check, so with no providers an RTMP terminal
                        // player is left assigned.
                        if (_terminalPlayer != null && _terminalPlayer.Terminal.TerminalLiveProtocol == LiveProtocol.Rtmp)
                        {
                            TerminalPlayer = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"MeetingLiveVideoProvider Hangup faild ,ex;{ex}");
            }
        }
        /// <summary>
        /// Removes the frame and Offlined handlers that match the provider's role. Removing a
        /// handler that was never added is a no-op for C# events, so calling this for pull
        /// providers, which never had Offlined attached, is fine. Providers with other roles keep
        /// their handlers.
        /// </summary>
        private void UnregisterReference(VideoProvider videoProvider)
        {
            switch (videoProvider.MeetingRoleType)
            {
                case MeetingRoleType.Expert:
                    videoProvider.VideoFrameArrived -= OnExpertVideoFrameArrived;
                    videoProvider.Offlined -= OnOfflined;
                    break;
                case MeetingRoleType.Patient:
                    videoProvider.VideoFrameArrived -= OnPrimaryVideoFrameArrived;
                    videoProvider.Offlined -= OnOfflined;
                    break;
                case MeetingRoleType.ConsultationExpert:
                    videoProvider.VideoFrameArrived -= OnConsultationExpertVideoFrameArrived;
                    videoProvider.Offlined -= OnOfflined;
                    break;
                case MeetingRoleType.Administrator:
                    videoProvider.VideoFrameArrived -= OnAdministratorVideoFrameArrived;
                    videoProvider.Offlined -= OnOfflined;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Each call leaves exactly one RefreshCaseHappened subscription. The timeout check starts only
        /// when isStartTimeoutCheck is true.
        /// </summary>
        private void ResetTheTerminalLiveStatusWatcher(bool isStartTimeoutCheck = true, bool isAutoRefresh = false)
        {
            // Removing first means a second call does not add a second handler, because removing
            // an absent handler does nothing.
            _terminalLiveStatusWatcher.RefreshCaseHappened -= OnRefreshCaseHappened;
            _terminalLiveStatusWatcher.RefreshCaseHappened += OnRefreshCaseHappened;
			if (isStartTimeoutCheck)
			{
				// Passes false here, whereas StartLiveWatcher passes true when the protocol is
				// RTC.
				_terminalLiveStatusWatcher.Start(false);
			}
        }

        /// <summary>
        /// Routes to the room on RTC and to the local pusher on every other protocol; without a
        /// pusher the call has no effect.
        /// </summary>
        public void SwitchCamera()
        {
            lock (_lock)
            {
                if (IsMeeting && _consultationInfo != null)
                {
                    if (_liveProtocol == LiveProtocol.TencentTRTC)
                    {
                        _rtcRoom.SwitchCamera();
                    }
                    else
                    {
                        rtmpVideoPusher?.SwitchCamera();
                    }
                }
            }
        }

        /// <summary>
        /// The userId is passed through to the room or the pusher, which decide whose audio it
        /// affects.
        /// </summary>
        public void Mute(string userId, bool isMute)
        {
            lock (_lock)
            {
                if (IsMeeting && _consultationInfo != null)
                {
                    if (_liveProtocol == LiveProtocol.TencentTRTC)
                    {
                        _rtcRoom.Mute(userId,isMute);
                    }
                    else
                    {
                        if (rtmpVideoPusher != null)
                        {                            
                            rtmpVideoPusher.Mute(userId, isMute);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only RTC supports muting video here; on RTMP the call does nothing.
        /// </summary>
        public void MuteVideo(bool mute)
        {
            lock (_lock)
            {
                if (IsMeeting && _consultationInfo != null)
                {
                    if (_liveProtocol == LiveProtocol.TencentTRTC)
                    {
                        _rtcRoom.MuteVideo(mute);
                    }
                }
            }
        }

        /// <summary>
        /// Removes this terminal's player from the other module through the LiveUS manager, then
        /// detaches and stops the watcher. Called from HangupAsync while IsMeeting is true, when
        /// _consultationInfo has been assigned by setup.
        /// </summary>
        private void RemoveUsPlayerOnLiveUSManager()
        {
            if (_consultationInfo.TerminalInfo != null)
            {
                _liveUSManager.UltrasonicMachineLive.RemovePlayerOnOtherModuel(_consultationInfo.TerminalInfo.Id);
            }
            _terminalLiveStatusWatcher.RefreshCaseHappened -= OnRefreshCaseHappened;
            _terminalLiveStatusWatcher.Stop();
        }

        /// <summary>
        /// Starts the watcher only when a consultation with a terminal is set. The argument is true
        /// exactly when the protocol is RTC.
        /// </summary>
        public void StartLiveWatcher()
        {
			if (_consultationInfo != null && _consultationInfo.TerminalInfo != null)
			{
				_terminalLiveStatusWatcher.Start(_liveProtocol == LiveProtocol.TencentTRTC);
			}
		}

        /// <summary>
        /// Replaces the consultation. If a terminal player is running, it copies the player's
        /// terminal into the consultation and, when that terminal supports RTC, drops the player so
        /// that frames arrive through the room. Without a player only the consultation is replaced.
        /// </summary>
        public void SwitchTerminalLiveToRTC(ConsultationInfo consultationInfo)
        {
            try
            {
                _consultationInfo = consultationInfo;
                if (_terminalPlayer != null)
                {
                    if (_consultationInfo == null)
                    {
                        Logger.WriteLineError("consultationInfo is null");
                    }
                    // The player's terminal object replaces whatever TerminalInfo the new
                    // consultation carried, so the RTC routing matches the terminal that was being
                    // played.
                    _consultationInfo.TerminalInfo = _terminalPlayer.Terminal;
                    if (_consultationInfo.TerminalInfo == null)
                    {
                        Logger.WriteLineError("consultationInfo.TerminalInfo is null");
                    }
                    if (!_consultationInfo.TerminalInfo.IsSupportRtc)
                    {
                        return;
                    }
                    // The setter removes the watcher's refresh handler along with the player's
                    // handlers, so it is added back right after.
                    TerminalPlayer = null;
                    _terminalLiveStatusWatcher.RefreshCaseHappened += this.OnRefreshCaseHappened;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"SwitchTerminalLiveToRTC ex:{ex}");
            }
        }
        /// <summary>
        /// Connects to another room only during an RTC meeting, under the same lock as the other
        /// room controls.
        /// </summary>
        public void ConnectTerminalRoom(uint roomId, string terminalId)
        {
            lock (_lock)
            {
                if (IsMeeting && _consultationInfo != null)
                {
                    if (_liveProtocol == LiveProtocol.TencentTRTC)
                    {
                        _rtcRoom.ConnectRoom(roomId, terminalId);
                    }
                }
            }
        }
        /// <summary>
        /// If the consultation's terminal has neither an id nor a camera id, the given terminalId
        /// is connected directly. Otherwise it waits 5 s, then connects with the terminal id and
        /// with the camera id, each only if non-empty, and ignores the terminalId argument. For
        /// example, a terminal with an id and no camera id makes one call.
        /// </summary>
        private void DoConnectOtherRtcRoom(uint roomId, string terminalId)
        {
            Logger.WriteLineInfo($"Connect terminal room- {roomId}-{terminalId}");
            if (string.IsNullOrEmpty(_consultationInfo.TerminalInfo.Id) && string.IsNullOrEmpty(_consultationInfo.TerminalInfo.CameraId))
            {
                _rtcRoom.ConnectRoom(roomId, terminalId);
            }
            else
            {
                // Blocks the calling thread for 5 s; this method takes no lock and does not check
                // IsMeeting.
                Thread.Sleep(5000);
                if (!string.IsNullOrEmpty(_consultationInfo.TerminalInfo.Id))
                {
                    _rtcRoom.ConnectRoom(roomId, _consultationInfo.TerminalInfo.Id);
                }
                if (!string.IsNullOrEmpty(_consultationInfo.TerminalInfo.CameraId))
                {
                    _rtcRoom.ConnectRoom(roomId, _consultationInfo.TerminalInfo.CameraId);
                }
            }
        }
        /// <summary>
        /// With a player, it asks the LiveUS manager to quit the live feed and stops the watcher,
        /// but keeps the player and its refresh subscription assigned. Without a player, it
        /// unsubscribes and stops the watcher.
        /// </summary>
        public void CloseTerminal()
        {
            if (_terminalPlayer != null)
            {
                _liveUSManager.UltrasonicMachineLive.QuitLive(_terminalPlayer.Terminal.Id, FeatureSource.Community);
                _terminalLiveStatusWatcher.Stop();
            }
            else
            {
                _terminalLiveStatusWatcher.RefreshCaseHappened -= OnRefreshCaseHappened;
                _terminalLiveStatusWatcher.Stop();
                TerminalPlayer = null;
            }
        }
        /// <summary>
        /// Requests a terminal live feed with no room id. A null reply maps to Offlined and any
        /// non-Pushing state is returned unchanged. On Pushing, it copies the reported sizes and
        /// flags into the caller's terminalInfo and assigns a player: a cart-channel player for
        /// CartChannel, and otherwise a single- or dual-channel player chosen by the merge flag,
        /// even for RTC.
        /// </summary>
        internal LiveStates OpenTerminalWhenNotMeeting(TerminalInfo terminalInfo, string messageId, bool isManuallyRetry = false)
        {
            var openTerminalLiveResultData = _liveUSManager.UltrasonicMachineLive.RequestLive(terminalInfo.Id, FeatureSource.Community, messageId, string.Empty, false, isManuallyRetry);
            if (openTerminalLiveResultData == null)
            {
                return LiveStates.Offlined;
            }
            if (openTerminalLiveResultData.State != LiveStates.Pushing)
            {
                return openTerminalLiveResultData.State;
            }

            string terminlaUrl = openTerminalLiveResultData.TerminalUrl;
            // These fields are later read by OnRtcRemoteVideoFrameArrived to size and split
            // frames, so they must match the feed being played.
            terminalInfo.IsMergeChannel = openTerminalLiveResultData.IsMergeChannel;
            terminalInfo.TerminalLiveEnabled = openTerminalLiveResultData.TerminalLiveEnabled;
            terminalInfo.TerminalWidth = openTerminalLiveResultData.TerminalWidth;
            terminalInfo.TerminalHeight = openTerminalLiveResultData.TerminalHeight;
            terminalInfo.CameraLiveEnabled = openTerminalLiveResultData.CameraLiveEnabled;
            terminalInfo.CameraWidth = openTerminalLiveResultData.CameraWidth;
            terminalInfo.CameraHeight = openTerminalLiveResultData.CameraHeight;
            terminalInfo.IsSupportRtc = openTerminalLiveResultData.LiveProtocol == LiveProtocol.TencentTRTC;
            // Assigning a player through the setter subscribes its handlers and starts the watcher
            // before Pushing is returned.
            switch (openTerminalLiveResultData.LiveProtocol)
            {
                case LiveProtocol.CartChannel:
                    TerminalPlayer = new UsCartChannelPlayer(terminalInfo, FeatureSource.Community);
                    break;
                default:
                    if (openTerminalLiveResultData.IsMergeChannel)
                    {
                        var usSingleChannelPlayer = new UsSingleChannelPlayer(terminalInfo, terminlaUrl, FeatureSource.Community, openTerminalLiveResultData.LiveProtocol);
                        TerminalPlayer = usSingleChannelPlayer;
                    }
                    else
                    {
                        string cameraUrl = openTerminalLiveResultData.CameraUrl;
                        TerminalPlayer = new UsDualChannelPlayer(terminalInfo, terminlaUrl, cameraUrl, FeatureSource.Community);
                    }

                    break;
            }
            return LiveStates.Pushing;
        }
        /// <summary>
        /// Requests the live feed inside the meeting's room for refreshTerminalId when given, or
        /// else the consultation's terminal. Sizes and flags are written to
        /// consultation.TerminalInfo even when refreshTerminalId names another id. RTMP and
        /// CartChannel get a player; any other protocol shows the terminal through the room and
        /// re-arms the watcher.
        /// </summary>
        internal LiveStates OpenTerminalWhenMeeting(ConsultationInfo consultation, string messageId, string refreshTerminalId = "", bool isManuallyRetry = false)
        {
            var terminalInfo = consultation.TerminalInfo;
            var terminalId = string.IsNullOrEmpty(refreshTerminalId) ? terminalInfo?.Id : refreshTerminalId;
            if (string.IsNullOrEmpty(terminalId)) 
            {
                Logger.WriteLineError("No terminal id found when refreshing terminal video.");
                return LiveStates.Offlined; 
            }
            // Passing consultation.RoomId, unlike the call made outside a meeting, ties the
            // request to this meeting's room.
            var openTerminalLiveResultData = _liveUSManager.UltrasonicMachineLive.RequestLive(terminalId, FeatureSource.Community, messageId, consultation.RoomId, false, isManuallyRetry);
            if (openTerminalLiveResultData == null)
            {
                return LiveStates.Offlined;
            }
            if (openTerminalLiveResultData.State != LiveStates.Pushing)
            {
                return openTerminalLiveResultData.State;
            }

            // OnRtcRemoteVideoFrameArrived reads these values on the next frame, so after this
            // call frames are cropped and split with the new sizes.
            terminalInfo.IsMergeChannel = openTerminalLiveResultData.IsMergeChannel;
            terminalInfo.TerminalLiveEnabled = openTerminalLiveResultData.TerminalLiveEnabled;
            terminalInfo.TerminalWidth = openTerminalLiveResultData.TerminalWidth;
            terminalInfo.TerminalHeight = openTerminalLiveResultData.TerminalHeight;
            terminalInfo.CameraLiveEnabled = openTerminalLiveResultData.CameraLiveEnabled;
            terminalInfo.CameraWidth = openTerminalLiveResultData.CameraWidth;
            terminalInfo.CameraHeight = openTerminalLiveResultData.CameraHeight;
            terminalInfo.IsSupportRtc = openTerminalLiveResultData.LiveProtocol == LiveProtocol.TencentTRTC;
            if (openTerminalLiveResultData.LiveProtocol == LiveProtocol.Rtmp)
            {
                string terminlaUrl = openTerminalLiveResultData.TerminalUrl;
                LiveProtocol liveProtocols = openTerminalLiveResultData.LiveProtocol;
                if (openTerminalLiveResultData.IsMergeChannel)
                {
                    UsSingleChannelPlayer usSingleChannelPlayer = new UsSingleChannelPlayer(terminalInfo, terminlaUrl, FeatureSource.Community, liveProtocols);
                    TerminalPlayer = usSingleChannelPlayer;
                }
                else
                {
                    string cameraUrl = openTerminalLiveResultData.CameraUrl;
                    TerminalPlayer = new UsDualChannelPlayer(terminalInfo, terminlaUrl, cameraUrl, FeatureSource.Community);
                }
            }
            else if (openTerminalLiveResultData.LiveProtocol == LiveProtocol.CartChannel)
            {
                TerminalPlayer = new UsCartChannelPlayer(terminalInfo, FeatureSource.Community);
            }
            else
            {
                // An existing player is dropped so that terminal frames come only from the room;
                // the setter also removes the refresh handler, which the reset below adds back.
                if (_terminalPlayer != null)
                {
                    TerminalPlayer = null;
                }
                // The terminal's room is connected only while its live status is Preparing;
                // ConnectTerminalRoom still requires an RTC meeting and uses terminalInfo.Id.
                if (openTerminalLiveResultData.TerminalLiveStatus == LiveStates.Preparing)
                {
                    ConnectTerminalRoom((uint)openTerminalLiveResultData.TerminalIntegerRoomId, terminalInfo.Id);
                }
                // Re-subscribes refresh cases and starts the timeout check, whatever the caller's
                // role.
                ResetTheTerminalLiveStatusWatcher(true, true);
            }
            return LiveStates.Pushing;
        }

        /// <summary>
        /// Disposing performs the same teardown as HangupAsync, so disposing after a hangup does
        /// nothing more.
        /// </summary>
        public void Dispose()
        {
            HangupAsync();
        }
    }
}
