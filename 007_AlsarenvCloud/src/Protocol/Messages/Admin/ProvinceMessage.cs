/*
 * Province record with id, description and name, used as the nested Province member of
 * OrganizationMessage; Convert gets it from a received Message through ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ProvinceMessage)]
    class ProvinceMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.Id)]
        public String Id { get; set; }
        
        [MessageMember(AdminTagId.ApplyDescription)]
        public String Description { get; set; }

        [MessageMember(AdminTagId.Name)]
        public String Name { get; set; }

        public static ProvinceMessage Convert(Message message)
        {
            return ConvertToMessage<ProvinceMessage>(message);
        }
    }
}
