/*
 * Declares the reply that lists owners as OwnerInfoMessage items. Convert turns a received Message
 * into this result through the inherited ConvertToMessage helper.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindUserOwnersResult)]
    internal class FindUserOwnersResult : DictionaryMessage
    {
        /// <summary>
        /// OwnerInfoes tags the whole list, and OwnerInfo tags each entry.
        /// </summary>
        [MessageListMember(AdminTagId.OwnerInfoes, AdminTagId.OwnerInfo)]
        public IReadOnlyList<OwnerInfoMessage> OwnerInfoMessages { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static FindUserOwnersResult Convert(Message message)
        {
            return ConvertToMessage<FindUserOwnersResult>(message);
        }
    }
}
