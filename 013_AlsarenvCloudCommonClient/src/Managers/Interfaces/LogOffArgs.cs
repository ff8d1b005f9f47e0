/*
 * Event data for a logoff: the LogoffStatus plus a flag, false unless passed, marking that the
 * server address changed.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class LogOffArgs:EventArgs
    {
        public LogoffStatus LogoffStatus { get; }

        public bool ChangeSeverAddress { get; }

        public LogOffArgs(LogoffStatus logoffStatus, bool changeSeverAddress = false)
        {
            LogoffStatus = logoffStatus;
            ChangeSeverAddress = changeSeverAddress;
        }
    }

}
