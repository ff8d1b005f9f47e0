/*
 * Event data that pairs a terminal id with a ProbeApplicationInfo and a Failed flag. All three are
 * fixed by the constructor and exposed read-only.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    public class ProbeApplicationUpdateArgs : EventArgs
    {
        public string TerminalId { get; }

        public ProbeApplicationInfo ProbeApplicationInfo { get; }

        public bool Failed { get; }

        public ProbeApplicationUpdateArgs(string terminalId, ProbeApplicationInfo probeApplicationInfo, bool fail)
        {
            TerminalId = terminalId;
            ProbeApplicationInfo = probeApplicationInfo;
            Failed = fail;
        }
    }
}
