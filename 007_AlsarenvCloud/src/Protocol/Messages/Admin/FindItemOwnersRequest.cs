using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting all diagnosis item owners.
    /// </summary>
    [MessageClass(AdminTagId.FindDiagnosisItemOwnersRequest)]
    class FindItemOwnersRequest : ClientRequestMessage
    {
        /// <summary>
        /// The diagnosis item identifier.
        /// </summary>
        [MessageMember(AdminTagId.DiagnosisItemId)]
        public string ItemId { get; set; }

        /// <summary>
        /// The item identifier is sent under the DiagnosisItemId tag, and the class is registered
        /// under FindDiagnosisItemOwnersRequest.
        /// </summary>
        public static new FindItemOwnersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindItemOwnersRequest>(message);
        }
    }
}
