/*
 * Tracks the state of one live talk in a chat table: its mode, who sent and who is targeted,
 * whether it came from the local user, camera URLs, start time and answering login source. Every
 * new instance starts in the UnAccepted state, and the other state values are left for callers to
 * update as the talk proceeds.
 */
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community
{
    public class LiveTalkingInfo
    {
        public string ChatTableId { get; }

        public LiveTalkingMode LiveTalkingMode { get; set; }

        public string SelfCameralUrl { get; set; }

        public string OtherCameraUrl { get; set; }

        public LiveTalkingState State { get; set; }

        public System.DateTime StartedTime { get; set; }

        public string SenderId { get; set; }

        public string TargetId { get; set; }

        public bool IsFromSelf { get; set; }

        public LoginSource AnsweredSource { get; set; }

        public bool IsStarted { get; set; }

        public LiveTalkingInfo(string chatTableId, LiveTalkingMode liveTalkingMode, string senderId, string targetId, bool isFromSelf, string selfCameralUrl = null, string otherCameraUrl = null)
        {
            State = LiveTalkingState.UnAccepted;
            ChatTableId = chatTableId;
            LiveTalkingMode = liveTalkingMode;
            SenderId = senderId;
            TargetId = targetId;
            IsFromSelf = isFromSelf;
            SelfCameralUrl = selfCameralUrl;
            OtherCameraUrl = otherCameraUrl;
        }
    }
}
