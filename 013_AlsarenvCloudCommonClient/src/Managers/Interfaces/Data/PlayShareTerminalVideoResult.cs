/*
 * Adds an IsTimeOut flag to PlayTerminalVideoResult. The constructor hands terminal status, the
 * status flag and optional channel data to the base, then sets the flag.
 */
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Protocol.Messages.Client.Live;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class PlayShareTerminalVideoResult:PlayTerminalVideoResult
    {
        public bool IsTimeOut { get; set; }

        public PlayShareTerminalVideoResult(bool isTimeOut,TerminalOnlineStatus terminalOnlineStatus,bool status,LiveChannelDatas channelDatas=null):base(terminalOnlineStatus,status,channelDatas)
        {
            IsTimeOut = isTimeOut;
        }
    }
}
