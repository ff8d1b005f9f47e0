using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for response organization to user.
    /// </summary>
    [MessageClass(AdminTagId.FindOrganizationResult)]
    class FindOrganizationResult : DictionaryMessage
    {
        /// <summary>
        /// The organization information.
        /// </summary>
        [MessageMember(AdminTagId.Organization)]
        public OrganizationMessage Organization { get; set; }

        /// <summary>
        /// Hides the base Convert. It returns the fully expanded OrganizationMessage, unlike the
        /// NoExpand entries in FindAllOrganizationsResult.
        /// </summary>
        public static new FindOrganizationResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindOrganizationResult>(message);
        }
    }
}
