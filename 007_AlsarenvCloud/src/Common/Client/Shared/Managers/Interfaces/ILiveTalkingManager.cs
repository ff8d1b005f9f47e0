/*
 * Declares the internal manager of the current live talk. It tracks the current talk, exposes
 * lives for the camera preview, the local camera and the other party's camera, and starts,
 * cancels, rejects and accepts talks by chat table id. Events report incoming start, accept and
 * cancel requests, a chat that has started and a start that failed. It also switches cameras,
 * toggles mute and enables the preview.
 */
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Managers.Training;
using System;
using System.Threading.Tasks;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    internal interface ILiveTalkingManager : IClientManager
    {
        /// <summary>
        /// No payload is sent, so handlers read CurrentLiveTalking to get the new talk.
        /// </summary>
        event EventHandler CurrentLiveTalkingChanged;

        event EventHandler<LiveTalkingInfo> StartLiveTalkingReceived;
        event EventHandler<LiveTalkingInfo> AcceptLiveTalkingReceived;
        event EventHandler<string> CancelLiveTalkingReceived;

        /// <summary>
        /// Chat已经开始
        /// </summary>
        event EventHandler<string> ChatLiveStarted;
        event EventHandler<string> StartLiveTalkingFailed;

        LiveTalkingInfo CurrentLiveTalking { get; }

        /// <summary>
        /// The preview and the local camera are PushLive instances, while the other party's camera
        /// is a ChatPlayLive.
        /// </summary>
        PushLive CameraPreviewLive { get; }

        PushLive SelfCameraLive { get; }

        ChatPlayLive OtherCameraLive { get; }

        /// <summary>
        /// 开始与终端直播互动
        /// </summary>
        Task<bool> StartLiveTalking(string chatTableId,string senderId,string targetId,LiveTalkingMode liveTalkingMode);
        /// <summary>
        /// 取消与终端直播互动
        /// </summary>
        Task CancelLiveTalking(string chatTableId,string senderId);

        /// <summary>
        /// 拒绝Usc发送过来的通知请求
        /// </summary>
        Task RejectLiveTalking(string chatTableId);

        /// <summary>
        /// 连接Usc
        /// </summary>
        Task AcceptLiveTalking(string chatTableId);

        /// <summary>
        /// 当前聊天已经停止
        /// </summary>
        Task CancelCurrentLiveTalking();

        /// <summary>
        /// 开启和关闭摄像机预览
        /// </summary>
        void EnableCameraPreview(bool enablePreview);

        void StopLivetalkingWhenLogOff();

        void SwitchCamera();

        void SetMute();

        void StartLive();
    }
}
