/*
 * Base for client requests that embeds the caller's ClientAccountMessage as AccountData; every
 * subclass inherits that field.
 */
using Alsaren.vCloud.Protocol.Messages;
using Alsaren.IUS.Common.Transfer;


namespace Alsaren.vCloud.Protocol.Messages
{
    public class ClientRequestMessage : DictionaryMessage
    {
        [MessageMember(CommonTagId.ClientAccountMessage)]
        public ClientAccountMessage AccountData { get; set; }
    }
}
