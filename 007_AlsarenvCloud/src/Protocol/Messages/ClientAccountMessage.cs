/*
 * Account identity message: account id, name, session id and login source, each under a common
 * tag. Convert rebuilds the typed object from a generic Message.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages
{
    [MessageClass(CommonTagId.ClientAccountMessage)]
    public class ClientAccountMessage : DictionaryMessage
    {
        [MessageMember(CommonTagId.AccountId)]
        public string AccountId { get; set; }
        [MessageMember(CommonTagId.AccountName)]
        public string AccountName { get; set; }
        [MessageMember(CommonTagId.SessionId)]
        public string SessionId { get; set; }
        [MessageMember(CommonTagId.LoginSource)]
        public LoginSource Source { get; set; }

        static public ClientAccountMessage Convert(Message message)
        {
            return ConvertToMessage<ClientAccountMessage>(message);
        }

        /// <summary>
        /// Joins the four fields as comma-separated Name:value pairs, e.g.
        /// AccountId:7,AccountName:demo,SessionId:s1,Source: followed by the enum's name; a null
        /// string leaves nothing after its colon.
        /// </summary>
        public string GetFormatString()
        {
            return $"AccountId:{AccountId}," +
                   $"AccountName:{AccountName}," +
                   $"SessionId:{SessionId}," +
                   $"Source:{Source}";
        }
    }

}
