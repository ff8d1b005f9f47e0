/*
 * Event data carrying the probe application settings for one terminal, along with a flag telling
 * whether fetching or applying them failed.
 */
using System;
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales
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
