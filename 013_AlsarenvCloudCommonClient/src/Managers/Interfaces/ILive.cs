/*
 * Declares the live-video feature contract, which is also an IFeature and disposable. Its members
 * check a terminal's online status asynchronously, open a terminal's or a shared terminal's
 * stream, close a stream by terminal id, and return terminal live info, the server's live
 * protocol, RTC and RTMP test details and a URL list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Live;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface ILive : IFeature, IDisposable
    {
        string AccountId
        {
            get;
        }

        Task<TerminalOnlineStatus> CheckTerminalOnlineStatusAsync(string terminalId);

        bool CloseLiveVideo(string terminalId);

        /// <summary>
        /// roomId defaults to an empty string, and isTeacher and isMannuallyRetry default to false,
        /// so a caller can pass only the terminal id, feature source and message id.
        /// </summary>
        OpenTerminalLiveResultData PlayTerminal(string terminalId, FeatureSource featureSource, string messageId, string roomId = "", bool isTeacher = false, bool isMannuallyRetry = false);

        PlayShareTerminalVideoResult PlayShareTerminal(string terminalId, string messageId, LoginSource source);

        TerminalInfo GetTerminalLiveInfo(string terminalId);
        RtcChatTerminalLivingInfo CheckRtcChatTerminalLiving(string termianlId);

        LiveProtocol GetServerLiveProtocol();
        RtcTestInfo GetRtcTestInfo();
        RtmpTestInfo GetRtmpTestInfo();

        List<string> GetUrl(string UserId, string TerminalId, LoginSource Source, FeatureSource FeatureSource);
    }
}
