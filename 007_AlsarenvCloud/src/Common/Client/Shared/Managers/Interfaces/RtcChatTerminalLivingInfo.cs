/*
 * Read-only snapshot of a chat terminal's state: whether it is live, its room id and the ids of
 * its members, all set once in the constructor.
 */
using System.Collections.Generic;
using System.Linq;


namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    /// <summary>
    /// 示診終端狀態資訊
    /// </summary>
    public class RtcChatTerminalLivingInfo
    {
        /// <summary>
        /// 示診終端是否在狀態
        /// </summary>
        public bool IsLiving { get; }

        /// <summary>
        /// 房間Id
        /// </summary>
        public string RoomId { get; }

        /// <summary>
        /// 成員列表
        /// </summary>
        public IReadOnlyList<string> Memebers { get; }

        public RtcChatTerminalLivingInfo(bool isLiving, string roomId,IEnumerable<string> memebers)
        {
            IsLiving = isLiving;
            RoomId = roomId;
            // ToList copies the sequence into a new list, so later changes to the caller's
            // collection do not show in Memebers; a null sequence throws ArgumentNullException.
            Memebers = memebers.ToList();
        }
    }
}
