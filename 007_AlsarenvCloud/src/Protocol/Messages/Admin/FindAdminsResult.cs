/*
 * Holds one page of admins: TotalCount plus an AdminInfoes list of AdminInfo elements, each an
 * AdminInfoMessage. Convert rebuilds the result from a Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindAdminsResult)]
    class FindAdminsResult : DictionaryMessage
    {
        /// <summary>
        /// TotalCount is its own tagged member, set apart from the list, so nothing here ties it to
        /// the number of AdminInfoes entries.
        /// </summary>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        [MessageListMember(AdminTagId.AdminInfoes, AdminTagId.AdminInfo)]
        public IReadOnlyList<AdminInfoMessage> AdminInfoes { get; set; }


        public static new FindAdminsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAdminsResult>(message);
        }
    }
}
