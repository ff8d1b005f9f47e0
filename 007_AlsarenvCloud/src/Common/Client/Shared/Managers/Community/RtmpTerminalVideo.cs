/*
 * Wraps a live player for a terminal as a chat video. Its description is the player's terminal
 * display name, and the player is exposed for playback. Start and Stop keep the base no-ops.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS;
using Alsaren.vCloud.Push.Configuration;
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Community
{
    public class RtmpTerminalVideo:ChatVideo
    {
        public IUsLivePlayer RtmpPlayer { get; }

        public RtmpTerminalVideo(string roomId, string subscriberId, IUsLivePlayer player) : base(roomId, subscriberId, player.Terminal.TerminalDisplayName)
        {
            RtmpPlayer = player;
        }
    }
}
