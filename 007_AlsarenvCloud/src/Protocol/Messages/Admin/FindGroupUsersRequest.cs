using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting the information of the specified user group.
    /// </summary>
    [MessageClass(AdminTagId.FindGroupUsersRequest)]
    class FindGroupUsersRequest : FindPagedCollectionRequest
    {
        /// <summary>
        /// The standard code of the specified user group.
        /// </summary>
        [MessageMember(AdminTagId.UserGroupId)]
        public string UserGroupId { get; set; }

        /// <summary>
        /// This is a paged request. UserGroupId is added under the UserGroupId tag on top of the
        /// inherited PageIndex, PageSize and Keyword.
        /// </summary>
        public static new FindGroupUsersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindGroupUsersRequest>(message);
        }
    }
}
