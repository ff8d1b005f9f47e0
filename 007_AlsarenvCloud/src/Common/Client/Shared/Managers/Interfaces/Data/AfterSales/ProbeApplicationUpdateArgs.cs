/*
 * Event data carrying a terminal's probe and application information, plus a flag telling whether
 * obtaining it failed.
 */
using System;
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales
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
