using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.ServerRegistry
{
    /// <summary>
    /// Request: check ip is custom server.
    /// </summary>
    [MessageClass(LoginTagId.CheckIpIsCustomServerRequest)]
    public class CheckIpIsCustomServerRequest : ClientRequestMessage
    {
        public static CheckIpIsCustomServerRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CheckIpIsCustomServerRequest>(message);
        }
    }

    /// <summary>
    /// Reply: check ip is custom server.
    /// </summary>
    [MessageClass(LoginTagId.CheckIpIsCustomServerResult)]
    public class CheckIpIsCustomServerResult : DictionaryMessage
    {
        [MessageMember(LoginTagId.CheckIpIsCustomServerResultServerInfoMessage)]
        public CheckIpIsCustomServerResultServerInfoMessage ServerInfo { get; set; }

        [MessageMember(LoginTagId.IsCustomServer)]
        public bool IsCustomServer { get; set; }

        public static CheckIpIsCustomServerResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CheckIpIsCustomServerResult>(message);
        }
    }

    /// <summary>
    /// Item: check ip is custom server result server info.
    /// </summary>
    [MessageClass(LoginTagId.CheckIpIsCustomServerResultServerInfoMessage)]
    public class CheckIpIsCustomServerResultServerInfoMessage : DictionaryMessage
    {
        [MessageMember(LoginTagId.Name)]
        public string Name { get; set; }

        [MessageMember(LoginTagId.ServerAddress)]
        public string ServerAddress { get; set; }

        public static CheckIpIsCustomServerResultServerInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CheckIpIsCustomServerResultServerInfoMessage>(message);
        }
    }
}
