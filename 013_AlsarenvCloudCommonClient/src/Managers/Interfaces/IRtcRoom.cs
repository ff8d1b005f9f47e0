/*
 * Declares a real-time room: entering and leaving, screen sharing, camera switching and muting,
 * with local and remote video frames and errors delivered as events. Enter takes the account, room
 * id, mode, signature and app id together.
 */
using System;

using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IRtcRoom
    {

        event EventHandler<VideoFrameData> LocalVideoFrameArrived;

        event EventHandler<VideoFrameData> LocalVideoScreenFrameArrived;

        event EventHandler<RemoteVideoFrameData> RemoteVideoFrameArrived;

        event EventHandler<RemoteVideoFrameData> RemoteVideoScreenFrameArrived;

        /// <summary>
        /// Its payload is a TRTCRoomErrorEnum value.
        /// </summary>
        event EventHandler<TRTCRoomErrorEnum> OnTRTCRoomEnterError;

        event Action<string, int> RemoteUserLeaveRoomArrived;

        event Action TryToReconnect;
        /// <summary>
        /// Takes the room id as int here, while ConnectRoom takes a uint.
        /// </summary>
        void Enter(string accountId, bool isChat, int integerRoomId, LiveTalkingMode mode, string userSign, int appId);

        void ShareScreen();

        void EndShareScreen();

        void Exit();

        void ConnectRoom(uint roomId, string terminalId);

        void SwitchCamera();

        /// <summary>
        /// Mutes a given userId, whereas MuteVideo takes no user.
        /// </summary>
        void Mute(string userId, bool isMute);

        void DisConnectRoom();

        void MuteVideo(bool mute);
    }
}
