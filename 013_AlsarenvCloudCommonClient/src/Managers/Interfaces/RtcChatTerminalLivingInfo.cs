/*
 * Immutable live status of an RTC chat terminal, its room and the room's members.
 */
using System.Collections.Generic;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class RtcChatTerminalLivingInfo
    {
        public bool IsLiving { get; }

        public string RoomId { get; }

        public IReadOnlyList<string> Memebers { get; }

        public RtcChatTerminalLivingInfo(bool isLiving, string roomId, IEnumerable<string> memebers)
        {
            IsLiving = isLiving;
            RoomId = roomId;
            // ToList copies the members, so later changes to the source don't show; a null
            // sequence throws ArgumentNullException.
            Memebers = memebers.ToList();
        }
    }
}
