using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for finding the specifed organization.
    /// </summary>
    [MessageClass(AdminTagId.FindOrganization)]
    class FindOrganizationRequest : ClientRequestMessage
    {
        /// <summary>
        /// The organization identifier.
        /// </summary>
        [MessageMember(AdminTagId.OrganizationId)]
        public string OrganizationId { get; set; }

        /// <summary>
        /// Looks up one organization by OrganizationId. It uses the same tag as
        /// FindOrganizationOwnersRequest.
        /// </summary>
        public static new FindOrganizationRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindOrganizationRequest>(message);
        }
    }
}
