/*
 * Event arguments for login and logoff outcomes, each fixed at construction.
 */
using System;

using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public class LoginArgs : EventArgs
    {
        public LoginStatus LoginStatus { get; }
        public bool IsOffLine { get; }

        /// <summary>
        /// The offline flag comes before the status in the argument order.
        /// </summary>
        public LoginArgs(bool isOffLine, LoginStatus loginStatus)
        {
            IsOffLine = isOffLine;
            LoginStatus = loginStatus;
        }
    }

    public class LogOffArgs : EventArgs
    {
        public LogoffStatus LogoffStatus { get; }
        public bool ChangeSeverAddress { get; }

        /// <summary>
        /// changeSeverAddress defaults to false, so ChangeSeverAddress is false unless the caller
        /// passes true.
        /// </summary>
        public LogOffArgs(LogoffStatus logoffStatus, bool changeSeverAddress = false)
        {
            LogoffStatus = logoffStatus;
            ChangeSeverAddress = changeSeverAddress;
        }
    }
}
