using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting all terminal.
    /// </summary>
    [MessageClass(AdminTagId.FindAllTerminalsRequest)]
    class FindAllTerminalsRequest : ClientRequestMessage
    {
        /// <summary>
        /// The administrator identifier.
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        /// <summary>
        /// Unlike FindAllOrganizationsRequest, the admin identifier here is sent under the AdminId
        /// tag, not Id.
        /// </summary>
        public static new FindAllTerminalsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAllTerminalsRequest>(message);
        }
    }
}
