/*
 * Settable pair of a login authentication type and a phone number.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class LoginAuthInfo
    {
        public LoginAuthType AuthType { get; set; }

        public string Phone { get; set; }
    }
}
