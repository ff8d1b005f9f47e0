/*
 * Groups the messages for reading and changing a leaf blacklist. FindLeafBlackListRequest asks for
 * a page, FindLeafBlackListResult carries a total count with LeafBlackMemberMessage entries, and
 * UpdateLeafBlackListRequest sends one change built from Model, Address and Remark. Each class
 * rebuilds itself from a Message through DictionaryMessage.ConvertToMessage.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// Adds no members, so any paging fields come from FindPagedCollectionRequest.
    /// </summary>
    [MessageClass(AdminTagId.FindLeafBlackListRequest)]
    class FindLeafBlackListRequest : FindPagedCollectionRequest
    {
        public static new FindLeafBlackListRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindLeafBlackListRequest>(message);
        }
    }

    [MessageClass(AdminTagId.FindLeafBlackListResult)]
    class FindLeafBlackListResult : DictionaryMessage
    {
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// The list sits under the LeafBlacList container tag with one LeafBlackMember element per
        /// entry, which is the same tag LeafBlackMemberMessage declares as its class tag.
        /// </summary>
        [MessageListMember(AdminTagId.LeafBlacList, AdminTagId.LeafBlackMember)]
        public IReadOnlyList<LeafBlackMemberMessage> LeafBlacList { get; set; }
        
        public static new FindLeafBlackListResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindLeafBlackListResult>(message);
        }
    }

    [MessageClass(AdminTagId.LeafBlackMember)]
    class LeafBlackMemberMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.Address)]
        public string Address { get; set; }

        [MessageMember(AdminTagId.Remark)]
        public string Remark { get; set; }

        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        public static new LeafBlackMemberMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LeafBlackMemberMessage>(message);
        }
    }


    /// <summary>
    /// Unlike the other classes in this file, this one is public.
    /// </summary>
    [MessageClass(AdminTagId.UpdateLeafBlackListRequest)]
    public class UpdateLeafBlackListRequest : ClientRequestMessage
    {
        /// <summary>
        /// Model travels under the UpdateLeafBlackListModel tag, next to Address and Remark, which
        /// use the same tags as in LeafBlackMemberMessage.
        /// </summary>
        [MessageMember(AdminTagId.UpdateLeafBlackListModel)]
        public UpdateLeafBlackListModel Model { get; set; }

        [MessageMember(AdminTagId.Address)]
        public string Address { get; set; }

        [MessageMember(AdminTagId.Remark)]
        public string Remark { get; set; }

        public static new UpdateLeafBlackListRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UpdateLeafBlackListRequest>(message);
        }
    }
}
