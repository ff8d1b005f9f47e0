/*
 * Result of a chat request. It holds a single RtcLiveState, which is OK when the constructor is
 * called with no argument.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    /// <summary>
    /// 示診請求結果
    /// </summary>
    public class ChatRequestResult
    {
        /// <summary>
        /// 狀態
        /// </summary>
        public RtcLiveState State { get; }

        public ChatRequestResult(RtcLiveState state = RtcLiveState.OK)
        {
            State = state;
        }
    }
}
