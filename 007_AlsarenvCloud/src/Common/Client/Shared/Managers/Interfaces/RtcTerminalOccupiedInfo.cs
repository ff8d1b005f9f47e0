/*
 * Mutable holder for a terminal device id and the list of members already in it; both can be set
 * after construction.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public class RtcTerminalOccupiedInfo
    {
        /// <summary>
        /// 終端設備Id
        /// </summary>
        public string TerminalId { get; set; }

        /// <summary>
        /// 已進入成員列表
        /// </summary>
        public IReadOnlyList<string> Members { get; set; }
    }
}
