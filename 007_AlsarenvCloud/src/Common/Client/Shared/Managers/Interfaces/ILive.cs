/*
 * Declares the live video feature for terminals. It checks whether a terminal is online, opens or
 * shares a terminal's video, closes it, and reads live and RTC chat information, each time for a
 * given terminal id.
 */
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Protocol.Messages.Client.Live;
using System.Threading.Tasks;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ILive : IFeature
    {
        string AccountId { get; }
        /// <summary>
        /// The only asynchronous member. The other calls return their results directly.
        /// </summary>
        Task<TerminalOnlineStatus> CheckTerminalOnlineStatusAsync(string terminalId);
        bool CloseLiveVideo(string terminalId);
        /// <summary>
        /// roomId defaults to an empty string, and the feature source and message id are required.
        /// </summary>
        OpenTerminalLiveResultData PlayTerminal(string terminalId, FeatureSource featureSource, string messageId, string roomId = "");
        PlayShareTerminalVideoResult PlayShareTerminal(string terminalId,string messageId,LoginSource source);
        TerminalInfo GetTerminalLiveInfo(string terminalId);
        RtcChatTerminalLivingInfo CheckRtcChatTerminalLiving(string termianlId);
    }
}
