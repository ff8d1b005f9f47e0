/*
 * Holds the terminal id, a counter and a list of channel descriptions for one terminal's playback.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    using Alsaren.vCloud.Protocol.Infrastructures;
    using System.Collections.Generic;

    /// <summary>
    /// 缓存发送过去报告到以下终端播放的信息
    /// 用于报告中修改后重新发送并播放
    /// </summary>
    public class PlayCache
    {
        public string TerminalId { get; }

        public int Count { get; set; }

        public IList<ChannelDescription> Descriptions { get; }

        public PlayCache(string terminalId)
        {
            TerminalId = terminalId;
            // A new cache starts with a count of one.
            Count = 1;
            Descriptions = new List<ChannelDescription>();
        }
    }
}
