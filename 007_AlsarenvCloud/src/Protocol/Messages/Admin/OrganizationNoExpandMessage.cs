/*
 * Slim organization record with only id, description and name. It uses the same
 * AdminTagId.Organization class tag and member tags as OrganizationMessage, minus the nested and
 * list members. Convert gets it from a received Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.Organization)]
    class OrganizationNoExpandMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.OrganizationId)]
        public String Id { get; set; }

        [MessageMember(AdminTagId.ApplyDescription)]
        public String Description { get; set; }

        [MessageMember(AdminTagId.Name)]
        public String Name { get; set; }

        public static OrganizationNoExpandMessage Convert(Message message)
        {
            return ConvertToMessage<OrganizationNoExpandMessage>(message);
        }
    }
}
