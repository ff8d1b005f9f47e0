/*
 * Immutable record of a terminal identifier paired with the time at which that terminal
 * disconnected.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    public class ConnectedCacheInfo
    {
        public string TerminalId { get; }

        public DateTime DisconnectTime { get; }

        public ConnectedCacheInfo(string terminalId, DateTime disconnectTime)
        {
            TerminalId = terminalId;
            DisconnectTime = disconnectTime;
        }
    }
}
