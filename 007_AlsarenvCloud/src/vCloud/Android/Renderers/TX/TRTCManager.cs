/*
 * Wraps the TRTC SDK in a lazily created singleton that joins a video-call room, starts the local
 * camera and microphone when chatting, and forwards I420 frames from the local and remote render
 * listeners through two events. Enter and Exit block the calling thread on AutoResetEvents until
 * the SDK's OnEnterRoom or OnExitRoom callback sets them, or until the timeout passes. ConnectRoom
 * links to another room and stores the target. When that target user's video becomes unavailable,
 * a delayed task connects again. A positive _roomId marks an entered room, and Exit resets it to
 * zero.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Com.Tencent.Rtmp.UI;
using Com.Tencent.Trtc;
using Newtonsoft.Json.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Push.Configuration;
using Logger = Alsaren.IUS.Common.Log.Logger;
using Newtonsoft.Json;
using vCloud.Droid.Renderers.CustomRenderers.TX.HDRender;
using Alsaren.IUS.Common;

namespace vCloud.Android.Renderers.TX
{
    /// <summary>
    /// TRTC 小程序，连麦聊天
    /// </summary>
    public class TRTCManager : TRTCCloudListener
    {
        /// <summary>
        /// Milliseconds that Enter and Exit wait for the SDK's room callbacks; on timeout they only
        /// log a warning and return.
        /// </summary>
        private const int JoinAndLeaveRoomTimeout = 8000;
        private TRTCCloud _tRtcCloud;
        /// <summary>
        /// Set on every Enter call; decides whether local preview and audio are started.
        /// </summary>
        private bool _startChat;
        /// <summary>
        /// Zero or less means no room is joined, so Enter performs a full join; Exit sets it back
        /// to 0.
        /// </summary>
        private int _roomId;
        private LiveTalkingMode _chatMode;
        private LocalVideoRenderListener _localRenderListener;
        private RemoteVideoRenderListener _remoteRenderListener;
        private static TRTCManager _instance;
        /// <summary>
        /// Target of the last ConnectRoom, kept so ReconnectOtherRoom can repeat it; Exit clears
        /// both fields.
        /// </summary>
        private uint _connectRoomId;
        private string _connectUserId;
        /// <summary>
        /// Set by OnEnterRoom and consumed by the wait in Enter; being auto-reset, a set that
        /// arrives after a timed-out wait stays pending until the next WaitOne.
        /// </summary>
        private AutoResetEvent _joinRoomWiator = new AutoResetEvent(false);
        private AutoResetEvent _leafRoomWiator = new AutoResetEvent(false);
        /// <summary>
        /// Becomes true only when OnEnterRoom reports a result of zero or more; Exit and
        /// ReconnectOtherRoom check it before waiting or reconnecting.
        /// </summary>
        private bool _enterRoomSuccess = false;

        /// <summary>
        /// The constructor, with its log and encoder setup, runs on the first access to Instance.
        /// </summary>
        public static TRTCManager Instance => _instance ?? (_instance = new TRTCManager());

        /// <summary>
        /// 本地渲染帧
        /// </summary>
        public event EventHandler<VideoFrameData> LocalVideoFrameArrived;

        /// <summary>
        /// 远程渲染帧
        /// </summary>
        public event EventHandler<RemoteVideoFrameData> RemoteVideoFrameArrived;

        private TRTCManager()
        {
            // Each listener wraps a callback that raises the matching public event.
            _localRenderListener = new LocalVideoRenderListener(OnLocalVideoFrameArrived);
            _remoteRenderListener = new RemoteVideoRenderListener(OnRemoteVideoFrameArrived);

            // The log folder is created first so that SetLogDirPath points at an existing
            // directory.
            var storagepath = Path.Combine(CommonParameters.DataFolder, "Logs", "TRTC");
            if (!Directory.Exists(storagepath))
            {
                Directory.CreateDirectory(storagepath);
            }

            TRTCCloud.SetLogCompressEnabled(false);
            TRTCCloud.SetLogDirPath(storagepath);
            // 设置Log级别
            TRTCCloud.SetLogLevel(TRTCCloudDef.TrtcLogLevelError);

            _tRtcCloud = TRTCCloud.SharedInstance(Application.Context);


            // Encoder is set to 640x480 in portrait mode at 15 fps and bitrate 600, applied once
            // for the singleton's lifetime.
            TRTCCloudDef.TRTCVideoEncParam encParam = new TRTCCloudDef.TRTCVideoEncParam();
            encParam.VideoResolution = TRTCCloudDef.TrtcVideoResolution640480;
            encParam.VideoFps = 15;
            encParam.VideoBitrate = 600;
            encParam.VideoResolutionMode = TRTCCloudDef.TrtcVideoResolutionModePortrait;
            _tRtcCloud.SetVideoEncoderParam(encParam);

            _tRtcCloud.SetVideoEncoderMirror(false);
            _tRtcCloud.EnableCustomVideoCapture(false);
            _tRtcCloud.EnableCustomAudioCapture(false);
        }

        public void Enter(string accountId, bool isChat, int integerRoomId, LiveTalkingMode mode, string userSign, int appId)
        {
            Logger.WriteLineInfo($"RtcChatRoom {integerRoomId} Enter begin");

            _startChat = isChat;
            // A full join happens only when no room is active; a repeat call while in a room
            // restarts capture only and ignores the new account, room id, signature and app id.
            if (_roomId <= 0)
            {
                _roomId = integerRoomId;
                _chatMode = mode;
                TRTCCloudDef.TRTCParams trtcParams = new TRTCCloudDef.TRTCParams();
                trtcParams.SdkAppId = appId; // 应用标识（必填）
                trtcParams.UserId = accountId;
                trtcParams.RoomId = integerRoomId; // 房间号码（必填）
                                                   // 用户签名（必填）
                trtcParams.UserSig = userSign;
                trtcParams.Role = TRTCCloudDef.TrtcRoleAnchor;

                // The listener is registered before EnterRoom, so the OnEnterRoom callback reaches
                // this instance and releases the wait below.
                _tRtcCloud.SetListener(this);
                _tRtcCloud.MuteLocalAudio(false);
                _tRtcCloud.MuteLocalVideo(false);
                _tRtcCloud.EnterRoom(trtcParams, TRTCCloudDef.TrtcAppSceneVideocall);

                Logger.WriteLineInfo($"RtcChatRoom JoinRoom exectuted");
                if (_startChat)
                {
                    if (_chatMode == LiveTalkingMode.Video)
                    {
                        _tRtcCloud.StartLocalPreview(true, null);
                        _tRtcCloud.SetLocalViewFillMode(TRTCCloudDef.TrtcVideoRenderModeFit);
                        // A negative return from the SDK is only logged; audio still starts.
                        var result = _tRtcCloud.SetLocalVideoRenderListener(TRTCCloudDef.TrtcVideoPixelFormatI420,
                            TRTCCloudDef.TrtcVideoBufferTypeByteBuffer, _localRenderListener);

                        if (result < 0) Logger.WriteLineError($"SetLocalVideoRenderListener error: {result}");
                    }
                    _tRtcCloud.StartLocalAudio();
                }


                // Blocks the caller until OnEnterRoom fires or 8000 ms pass; a failed enter also
                // sets the event, so returning here does not mean the join succeeded.
                if (!_joinRoomWiator.WaitOne(JoinAndLeaveRoomTimeout))
                {
                    Logger.WriteLineWarn("RtcChatRoom Joint Room timeout");
                }
            }
            else
            {

                // The room is already joined; when isChat is false this branch does nothing, and
                // local capture is left as it was.
                if (_startChat)
                {
                    _chatMode = mode;
                    if (_chatMode == LiveTalkingMode.Video)
                    {
                        _tRtcCloud.StartLocalPreview(true, null);
                        _tRtcCloud.SetLocalViewFillMode(TRTCCloudDef.TrtcVideoRenderModeFit);
                        _tRtcCloud.SetLocalVideoRenderListener(TRTCCloudDef.TrtcVideoPixelFormatI420,
                            TRTCCloudDef.TrtcVideoBufferTypeByteBuffer, _localRenderListener);

                    }
                    _tRtcCloud.StartLocalAudio();
                }
            }
        }

        /// <summary>
        /// Stops all remote and local media, clears the cross-room target, leaves the room, then
        /// waits for OnExitRoom.
        /// </summary>
        public void Exit()
        {
            Logger.WriteLineInfo($"RtcChatRoom {_roomId} Exit begin");
            _tRtcCloud.StopAllRemoteView();
            _tRtcCloud.StopLocalPreview();
            _tRtcCloud.StopLocalAudio();
            _tRtcCloud.MuteLocalAudio(true);
            _tRtcCloud.MuteLocalVideo(true);

            _connectRoomId = 0;
            _connectUserId = string.Empty;


            // _roomId is zeroed before ExitRoom so the next Enter performs a full join; because of
            // this, the closing log line always prints 0.
            _roomId = 0;
            _tRtcCloud.ExitRoom();

            // Waits only if an earlier enter succeeded; otherwise it returns at once without
            // waiting.
            if (_enterRoomSuccess && !_leafRoomWiator.WaitOne(JoinAndLeaveRoomTimeout))
            {
                Logger.WriteLineWarn("RtcChatRoom exit Room timeout");
            }

            _enterRoomSuccess = false;

            Logger.WriteLineInfo($"RtcChatRoom {_roomId} Exit end ");
        }

        /// <summary>
        /// Builds the JSON that ConnectOtherRoom takes, for example roomId 1234 and terminalId "T1"
        /// give {"roomId":1234,"userId":"T1"}; the outcome arrives later in OnConnectOtherRoom.
        /// </summary>
        public void ConnectRoom(uint roomId, string terminalId)
        {
            var param = new JObject();
            param["roomId"] = roomId;
            param["userId"] = terminalId;

            // Stored before the call so a later video loss from this user can trigger a reconnect.
            _connectRoomId = roomId;
            _connectUserId = terminalId;

            string jsonData = JsonConvert.SerializeObject(param);
            _tRtcCloud.ConnectOtherRoom(jsonData);
        }

        /// <summary>
        ///  切换镜头
        /// </summary>
        public void SwitchCamera()
        {
            _tRtcCloud.SwitchCamera();
        }

        /// <summary>
        ///  静音
        /// </summary>
        public void Mute(string userId, bool isMute)
        {
            // Only the local microphone upload is muted or unmuted.
            _tRtcCloud.MuteLocalAudio(isMute);

        }

        private void OnLocalVideoFrameArrived(VideoFrameData data)
        {
            // The null-conditional invoke drops frames while no one subscribes.
            LocalVideoFrameArrived?.Invoke(this, data);
        }

        private void OnRemoteVideoFrameArrived(RemoteVideoFrameData data)
        {
            RemoteVideoFrameArrived?.Invoke(this, data);
        }

        #region TRTCCloudListener implement

        /**
         * 用于接口回调
         */
        public override void OnEnterRoom(long result)
        {
            Logger.WriteLineInfo($"onEnterRoom result: {result}");
            // The waiter is released on both success and failure; only a non-negative result marks
            // the room as entered.
            _joinRoomWiator.Set();

            if (result >= 0)
            {
                _enterRoomSuccess = true;
            }
        }

        public override void OnExitRoom(int reason)
        {
            Logger.WriteLineInfo($"onExitRoom reason: {reason}");

            _leafRoomWiator.Set();
        }

        public override void OnUserVideoAvailable(string userId, bool available)
        {
            if (available)
            {
                // Frames are delivered through the remote render listener and
                // RemoteVideoFrameArrived; StartRemoteView is given no view.
                _tRtcCloud.SetRemoteVideoRenderListener(userId, TRTCCloudDef.TrtcVideoPixelFormatI420,
                    TRTCCloudDef.TrtcVideoBufferTypeByteBuffer, _remoteRenderListener);
                _tRtcCloud.StartRemoteView(userId, null);
                // 显示远端视频
                _tRtcCloud.SetRemoteViewFillMode(userId, TRTCCloudDef.TrtcVideoRenderModeFit);
            }
            else
            {
                _tRtcCloud.StopRemoteView(userId);
                // A reconnect is scheduled only when the user whose video stopped is the stored
                // cross-room target.
                if (!string.IsNullOrEmpty(_connectUserId) && _connectUserId == userId)
                {
                    // 互动直播断流时，服务器会解除主播跨房通话，这时需要重建channel
                    Task.Run(() => ReconnectOtherRoom());
                }
            }
            Logger.WriteLineInfo($"onUserVideoAvailable userId: {userId}, available: {available}");
        }

        /// <summary>
        /// Waits 1000 ms, then repeats ConnectRoom with the stored target; if Exit has run in
        /// between, _enterRoomSuccess is false and nothing happens.
        /// </summary>
        private async void ReconnectOtherRoom()
        {
            await Task.Delay(1000);
            // 如果当前的房间事件还存在，执行重连操作
            if (_enterRoomSuccess)
            {
                Logger.WriteLineInfo($"OnReconnect Other Room userId: {_connectUserId}, roomId {_connectRoomId}");
                ConnectRoom(_connectRoomId, _connectUserId);
            }
        }

        public override void OnFirstVideoFrame(string userId, int streamType, int width, int height)
        {
            Logger.WriteLineInfo($"OnFirstVideoFrame userId: {userId},{streamType},{width},{height}");
        }

        /// <summary>
        /// Warnings and errors are only logged; no state changes and no waiter is set.
        /// </summary>
        public override void OnWarning(int warningCode, string warningMsg, global::Android.OS.Bundle extInfo)
        {
            Logger.WriteLineWarn($"{warningCode},{warningMsg},{extInfo}");
        }

        public override void OnError(int errCode, string errMsg, global::Android.OS.Bundle extInfo)
        {
            Logger.WriteLineError($"{errCode},{errMsg},{extInfo}");
        }

        /// <summary>
        /// Connection-state callbacks only log; room state and the stored target are left
        /// untouched.
        /// </summary>
        public override void OnConnectionLost()
        {
            Logger.WriteLineInfo("onConnectionLost");
        }

        public override void OnTryToReconnect()
        {
            Logger.WriteLineInfo("onTryToReconnect");
        }

        public override void OnConnectionRecovery()
        {
            Logger.WriteLineInfo("onConnectionRecovery");
        }

        /// <summary>
        /// 实现跨房连麦
        /// </summary>
        public override void OnConnectOtherRoom(string userId, int errCode, string errMsg)
        {
            // Only logs the cross-room result; a nonzero errCode neither clears the stored target
            // nor schedules a retry.
            Logger.WriteLineInfo($"onConnectOtherRoom userId :{userId}, errCode: {errCode}, errMsg: {errMsg}");
        }
        #endregion
    }
}
