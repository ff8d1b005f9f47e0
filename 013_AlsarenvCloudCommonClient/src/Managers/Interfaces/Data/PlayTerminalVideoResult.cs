/*
 * Result of a terminal video play request. TerminalOnlineStatus and Status stay settable, while
 * ChannelDatass is set only by the constructor and is null when no channel data is passed.
 */
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Protocol.Messages.Client.Live;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class PlayTerminalVideoResult
    {
        public TerminalOnlineStatus TerminalOnlineStatus { get; set; }
        public bool Status { get; set; }

        public LiveChannelDatas ChannelDatass { get;}

        public PlayTerminalVideoResult(TerminalOnlineStatus terminalOnlineStatus, bool status, LiveChannelDatas channelDatas=null)
        {
            TerminalOnlineStatus = terminalOnlineStatus;
            Status = status;
            ChannelDatass = channelDatas;
        } 
    }
}
