/*
 * Defines the admin request that asks for a batch of visitor accounts. Its seven tagged properties
 * are filled from an incoming Message by Convert, which hands the work to
 * DictionaryMessage.ConvertToMessage for this type.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.AddVisitorsRequest)]
    internal class AddVisitorsRequest : ClientRequestMessage
    {
        /// <summary>
        /// The tag identifier is spelled VistorName, and this property must keep that exact tag to
        /// match the entry on the wire.
        /// </summary>
        [MessageMember(AdminTagId.VistorName)]
        public string VisitorName { get; set; }

        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        [MessageMember(AdminTagId.Password)]
        public string Password { get; set; }

        [MessageMember(AdminTagId.UserPermission)]
        public int UserPermission { get; set; }

        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        [MessageMember(AdminTagId.UserType)]
        public int UserType { get; set; }

        [MessageMember(AdminTagId.FriendCount)]
        public int FriendCount { get; set; }

        public static new AddVisitorsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddVisitorsRequest>(message);
        }
    }
}
