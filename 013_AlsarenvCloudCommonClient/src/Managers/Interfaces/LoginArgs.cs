/*
 * Event data for a login attempt: its LoginStatus and whether the client is offline. The offline
 * flag comes first in the constructor.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class LoginArgs : EventArgs
    {
        public LoginStatus LoginStatus { get; }

        public bool IsOffLine { get; }

        public LoginArgs(bool isOffLine, LoginStatus loginStatus)
        {
            IsOffLine = isOffLine;
            LoginStatus = loginStatus;
        }
    }
}
