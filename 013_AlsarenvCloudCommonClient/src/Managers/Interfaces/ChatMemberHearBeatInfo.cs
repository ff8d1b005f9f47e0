/*
 * Mutable holder that pairs a room and member id with that member's heartbeat LiveStates; it has
 * no logic.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class ChatMemberHearBeatInfo
    {
        public string RoomId { get; set; }

        public string HeatbeatMemberId { get; set; }

        public LiveStates HeartBeatStatus { get; set; }
    }
}
