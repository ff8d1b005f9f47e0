using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting all terminal owners.
    /// </summary>
    [MessageClass(AdminTagId.FindTerminalOwnersRequest)]
    class FindTerminalOwnersRequest : ClientRequestMessage
    {
        /// <summary>
        /// The terminal identifier.
        /// </summary>
        [MessageMember(AdminTagId.TerminalId)]
        public string TerminalId { get; set; }

        /// <summary>
        /// Sends TerminalId under the TerminalId tag, the same tag that FindTerminalRequest uses.
        /// </summary>
        public static new FindTerminalOwnersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindTerminalOwnersRequest>(message);
        }
    }
}
