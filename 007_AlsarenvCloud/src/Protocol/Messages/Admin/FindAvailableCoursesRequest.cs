using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting the available course information.
    /// </summary>
    [MessageClass(AdminTagId.FindAvailableCoursesRequest)]
    class FindAvailableCoursesRequest : FindPagedCollectionRequest
    {
        /// <summary>
        /// The administrator identifier.
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        /// <summary>
        /// Inherits PageIndex, PageSize and Keyword from FindPagedCollectionRequest, and adds an
        /// admin identifier under the AdminId tag.
        /// </summary>
        public static new FindAvailableCoursesRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAvailableCoursesRequest>(message);
        }
    }
}
