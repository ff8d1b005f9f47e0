using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// its callers use.
namespace Alsaren.vCloud.Protocol.Messages.Client.Login
{
    /// <summary>
    /// client login request3.
    /// </summary>
    [MessageClass(LoginTagId.ClientLoginRequest3)]
    public class ClientLoginRequest3 : Alsaren.vCloud.Protocol.Messages.Client.Login.ClientLoginRequest2
    {
        [MessageMember(LoginTagId.FreeLoginToken)]
        public string FreeLoginToken { get; set; }

        public static new ClientLoginRequest3 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ClientLoginRequest3>(message);
        }
    }
}
