using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for finding the specifed terminal.
    /// </summary>
    [MessageClass(AdminTagId.FindTerminalRequest)]
    class FindTerminalRequest : ClientRequestMessage
    {
        /// <summary>
        /// The terminal identifier.
        /// </summary>
        [MessageMember(AdminTagId.TerminalId)]
        public string TerminalId { get; set; }

        /// <summary>
        /// Looks up one terminal by TerminalId. The result comes back as FindTerminalResult.
        /// </summary>
        public static new FindTerminalRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindTerminalRequest>(message);
        }
    }
}
