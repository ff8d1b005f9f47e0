/*
 * User record extended with the ids of the user's organizations and terminals, held as two tagged
 * id lists; Convert gets it from a received Message through ConvertToMessage.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.UserInfoWithExtend)]
    class UserWithExtendMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.Id)]
        public String Id { get; set; }

        [MessageMember(AdminTagId.Name)]
        public String Name { get; set; }
        
        /// <summary>
        /// These list and item tags match those of RemoveOrganizationRequest and
        /// RemoveTerminalRequest.
        /// </summary>
        [MessageListMember(AdminTagId.OrganizationIds,AdminTagId.OrganizationId)]
        public IReadOnlyList<string> OrganizationIds { get; set; }

        [MessageListMember(AdminTagId.TerminalIds,AdminTagId.TerminalId)]
        public IReadOnlyList<string> TerminalIds { get; set; }

        public static UserWithExtendMessage Convert(Message message)
        {
            return ConvertToMessage<UserWithExtendMessage>(message);
        }
    }
}
