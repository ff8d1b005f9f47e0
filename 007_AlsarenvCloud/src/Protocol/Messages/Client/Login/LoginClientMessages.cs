using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Client.Login
{
    /// <summary>
    /// client login request3.
    /// </summary>
    [MessageClass(LoginTagId.ClientLoginRequest3)]
    public class ClientLoginRequest3 : ClientRequestMessage
    {
        [MessageMember(LoginTagId.Name)]
        public string Name { get; set; }

        [MessageMember(LoginTagId.Password)]
        public string Password { get; set; }

        [MessageMember(LoginTagId.Source)]
        public LoginSource Source { get; set; }

        [MessageMember(LoginTagId.ClientId)]
        public string ClientId { get; set; }

        [MessageMember(LoginTagId.ClientVersion)]
        public string ClientVersion { get; set; }

        [MessageMember(LoginTagId.Force)]
        public bool Force { get; set; }

        [MessageMember(LoginTagId.FreeLoginToken)]
        public string FreeLoginToken { get; set; }

        public static ClientLoginRequest3 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ClientLoginRequest3>(message);
        }
    }
}
