/*
 * Holds the live-channel data for one terminal. It carries either only an online status, or a
 * terminal id with its URL notifications and an optional status.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Messages.Client.Live;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.LiveUS
{
    public class LiveChannelDatas
    {
        /// <summary>
        /// 终端Id，Channel有关数据需要该参数，只有终端在线状态不需要该参数
        /// </summary>
        public string TerminalId { get; }

        public List<UrlNotification> UrlNotifications { get; }

        /// <summary>
        /// 只有终端在线状态需要该参数
        /// </summary>
        public TerminalOnlineStatus TerminalStatus { get; }

        /// <summary>
        /// 终端在线状态
        /// </summary>
        /// <param name="terminalStatus"></param>
        public LiveChannelDatas(TerminalOnlineStatus terminalStatus) { TerminalStatus = terminalStatus; }

        /// <summary>
        /// With no status given, TerminalStatus defaults to Invalid.
        /// </summary>
        public LiveChannelDatas(string terminalId, List<UrlNotification> urlNotifications, TerminalOnlineStatus terminalStatus = TerminalOnlineStatus.Invalid)
        {
            TerminalId = terminalId;
            // A null list becomes an empty one, so this constructor never leaves UrlNotifications
            // null; the status-only constructor leaves both TerminalId and UrlNotifications null.
            UrlNotifications = urlNotifications ?? new List<UrlNotification>();
            TerminalStatus = terminalStatus;
        }
    }
}
