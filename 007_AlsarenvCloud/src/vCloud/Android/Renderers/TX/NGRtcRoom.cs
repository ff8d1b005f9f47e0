/*
 * Exposes the Tencent TRTC room through the app's IRtcRoom interface by passing calls on to the
 * shared TRTCManager.Instance. Frames from the manager reach subscribers only between Enter and
 * Exit. Enter attaches two private handlers before joining, Exit detaches them before leaving, and
 * the handlers re-raise each frame with this room as the sender.
 */
using Alsaren.vCloud.Push.Configuration;
using System;
using System.Collections.Concurrent;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Com.Tencent.Trtc;

namespace vCloud.Android.Renderers.TX
{
    class NGRtcRoom : IRtcRoom
    {
        public event EventHandler<VideoFrameData> LocalVideoFrameArrived;

        public event EventHandler<RemoteVideoFrameData> RemoteVideoFrameArrived;

        public event EventHandler<RemoteVideoFrameData> RemoteVideoScreenFrameArrived;

        public event EventHandler<TRTCRoomErrorEnum> OnTRTCRoomEnterError;

        public event Action<string, int> RemoteUserLeaveRoomArrived;

        public event Action TryToReconnect;

        public event EventHandler<VideoFrameData> LocalVideoScreenFrameArrived;

        public void ConnectRoom(uint roomId, string terminalId)
        {
            // ConnectRoom touches no event subscription, so on its own it does not deliver frames
            // to subscribers.
            TRTCManager.Instance.ConnectRoom(roomId, terminalId);
        }

        public void Enter(string accountId, bool isChat, int integerRoomId, LiveTalkingMode mode, string userSign, int appId)
        {
            // Entering again without an Exit adds the handlers a second time, so each frame would
            // then be raised twice. Enter and Exit must be paired.
            TRTCManager.Instance.LocalVideoFrameArrived += OnLocalVideoFrameArrived;

            TRTCManager.Instance.RemoteVideoFrameArrived += OnRemoteVideoFrameArrived;

            TRTCManager.Instance.Enter(accountId, true, integerRoomId, mode, userSign, appId);
        }

        public void Exit()
        {
            // The handlers are detached before the manager exits, so frames arriving during
            // teardown no longer reach subscribers.
            TRTCManager.Instance.LocalVideoFrameArrived -= OnLocalVideoFrameArrived;

            TRTCManager.Instance.RemoteVideoFrameArrived -= OnRemoteVideoFrameArrived;
            TRTCManager.Instance.Exit();
        }

        private void OnRemoteVideoFrameArrived(object sender, RemoteVideoFrameData e)
        {
            RemoteVideoFrameArrived?.Invoke(this, e);
            return;
        }

        private void OnLocalVideoFrameArrived(object sender, VideoFrameData e)
        {
            LocalVideoFrameArrived?.Invoke(this, e);
            return;
        }

        public void SwitchCamera()
        {
            TRTCManager.Instance.SwitchCamera();
        }

        public void Mute(string userId, bool isMute)
        {
            TRTCManager.Instance.Mute(userId, isMute);
        }

        public void ShareScreen()
        {

        }

        public void EndShareScreen()
        {

        }

        public void DisConnectRoom()
        {
        }

        public void MuteVideo(bool mute)
        {
        }
    }
}
