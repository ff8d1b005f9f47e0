using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting all terminals information on the organzation‘s ring.
    /// </summary>
    [MessageClass(AdminTagId.FindTerminalsByOrganizationIdRequest)]
    class FindTerminalsByOrganizationIdRequest : ClientRequestMessage
    {
        /// <summary>
        /// The organization identifier.
        /// </summary>
        [MessageMember(AdminTagId.OrganizationId)]
        public string OrganizationId { get; set; }

        /// <summary>
        /// The administrator identifier.
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        /// <summary>
        /// Sends both OrganizationId and AdminId, each under its own tag. This request is not
        /// paged.
        /// </summary>
        public static new FindTerminalsByOrganizationIdRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindTerminalsByOrganizationIdRequest>(message);
        }
    }
}
