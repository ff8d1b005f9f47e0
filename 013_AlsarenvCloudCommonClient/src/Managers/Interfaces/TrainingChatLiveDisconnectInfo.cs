/*
 * Reports a training chat live disconnection: the room, the user it came from, and the disconnect
 * type.
 */
using Alsaren.vCloud.Common.Client.Managers.Community;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class TrainingChatLiveDisconnectInfo
    {
        public string RoomId { get; set; }
        public string SourceUserId { get; set; }
        public DisconnectedType DisconnectedType { get; set; }
    }
}
