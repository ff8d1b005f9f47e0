using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for response terminal to user.
    /// </summary>
    [MessageClass(AdminTagId.FindTerminalResult)]
    class FindTerminalResult : DictionaryMessage
    {
        /// <summary>
        /// The terminal information.
        /// </summary>
        [MessageMember(AdminTagId.TerminalMessage)]
        public TerminalMessage TerminalMessage { get; set; }

        /// <summary>
        /// Hides the base Convert. The single TerminalMessage is read from the same tag that the
        /// terminal lists use for their items.
        /// </summary>
        public static new FindTerminalResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindTerminalResult>(message);
        }
    }
}
