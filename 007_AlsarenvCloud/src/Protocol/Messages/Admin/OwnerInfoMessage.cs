/*
 * Minimal owner record holding only an id and a name; Convert gets it from a received Message
 * through the inherited ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.OwnerInfo)]
    class OwnerInfoMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.Id)]
        public String Id { get; set; }

        [MessageMember(AdminTagId.Name)]
        public String Name { get; set; }

        public static OwnerInfoMessage Convert(Message message)
        {
            return ConvertToMessage<OwnerInfoMessage>(message);
        }
    }
}
