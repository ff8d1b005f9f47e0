/*
 * Event data that pairs a terminal id with a ProbeApplicationSettingInfo and a Failed flag. The
 * constructor sets all three, and none can be changed afterwards.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    public class ProbeApplicationSettingUpdateArgs : EventArgs
    {
        public string TerminalId { get; }

        public bool Failed { get; }

        public ProbeApplicationSettingInfo ProbeApplicationSettingInfo { get; }

        public ProbeApplicationSettingUpdateArgs(string terminalId, ProbeApplicationSettingInfo probeApplicationSettingInfo, bool fail)
        {
            TerminalId = terminalId;
            Failed = fail;
            ProbeApplicationSettingInfo = probeApplicationSettingInfo;
        }
    }
}
