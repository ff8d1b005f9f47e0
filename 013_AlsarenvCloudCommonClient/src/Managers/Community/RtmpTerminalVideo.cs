/*
 * Chat video tied to a live player and named after that player's terminal.
 */
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class RtmpTerminalVideo : ChatVideo
    {
        /// <summary>
        /// player.Terminal is read in the base call, so player must be non-null.
        /// </summary>
        public RtmpTerminalVideo(string roomId, string subscriberId, IUsLivePlayer player) : base(roomId, subscriberId, player.Terminal.TerminalDisplayName)
        {
            RtmpPlayer = player;
        }

        public IUsLivePlayer RtmpPlayer { get; }
    }
}
