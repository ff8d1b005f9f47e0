using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting all terminals information on the organzation‘s ring.
    /// </summary>
    [MessageClass(AdminTagId.FindTerminalsByAdminRequest)]
    class FindTerminalsByAdminRequest : FindPagedCollectionRequest
    {
        /// <summary>
        /// Gets or sets the administrator identifier.
        /// </summary>
        /// <value>The adminatrator identifier.</value>
        [MessageMember(AdminTagId.Id)]
        public string AdminId { get; set; }

        /// <summary>
        /// This is a paged request. The admin identifier goes under the generic Id tag, unlike
        /// FindAllTerminalsRequest, which uses AdminId.
        /// </summary>
        public static new FindTerminalsByAdminRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindTerminalsByAdminRequest>(message);
        }
    }
}
