/*
 * Event data reporting which terminal disconnected and the protocol's disconnect type describing
 * how it happened.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    public class DisconnectArgs : EventArgs
    {
        public string TerminalId { get; }

        public DisconnectType Type { get; }

        public DisconnectArgs(string terminalId, DisconnectType type)
        {
            TerminalId = terminalId;
            Type = type;
        }
    }
}
